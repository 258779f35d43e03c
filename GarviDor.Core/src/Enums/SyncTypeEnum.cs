namespace GarviDor.Core.Enums
{
    /// <summary>
    /// 同期化の种类
    /// </summary>
    public enum SyncTypeEnum
    {
        /// <summary>
        /// 強制で同期する
        /// </summary>
        ForceSync = 1,

        /// <summary>
        /// 同期不要
        /// </summary>
        NoSync,

        /// <summary>
        /// 分析後で強制で同期化する
        /// </summary>
        CheckSync
    }
}
