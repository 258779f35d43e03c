namespace GarviDor.Core.ViewModels
{
    /// <summary>
    /// 子供情報編集モード
    /// </summary>
    public enum ChildListMode
    {
        //未設定
        None = -1,

        //編集モード:すべて
        All,

        //編集モード:胎児
        Fetus,

        //編集モード:赤ちゃん
        Infant
    }
}
