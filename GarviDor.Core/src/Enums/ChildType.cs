namespace GarviDor.Core.Enums
{
    /// <summary>
    /// 子供の種類
    /// </summary>
    public enum ChildType {
        /// <summary>
        /// 母子手帳の表紙入力
        /// </summary>
        Fetal = 0,
        /// <summary>
        /// 母子手帳の新生児情報入力
        /// </summary>
        Baby = 1,
        NoBirth = 2
    }
}
