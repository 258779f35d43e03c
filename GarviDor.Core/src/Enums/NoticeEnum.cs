namespace GarviDor.Core.Enums
{
    /// <summary>
    /// Which notice check applies; values follow declaration order from 0.
    /// </summary>
    public enum NoticeEnum
    { 
        /// <summary>
        /// お知らせ表示なし
        /// </summary>
        NoCheck,

        /// <summary>
        /// 子供を作る要
        /// </summary>
        NeedOneChildCheck,
        /// <summary>
        /// ID連携している場合表示する
        /// </summary>
        IDCoopeartionCheck,
        /// <summary>
        /// 常に表示する（まとめて破棄されない）
        /// </summary>
        Constant
    }
}
