namespace GarviDor.Core.Enums
{
    /// <summary>
    /// Result of an account ID link attempt; values are fixed at 0, 1 and 2.
    /// </summary>
    public enum IDLinkResultEnum
    {
        /// <summary>
        /// 連携成功
        /// </summary>
        CooperationSuccessed = 0,

        /// <summary>
        /// 連携失敗
        /// </summary>
        CooperationFailed = 1,

        /// <summary>
        /// 連携不能
        /// </summary>
        CooperationUnavailable = 2,
    }
}
