namespace GarviDor.Core.Enums
{
    /// <summary>
    /// バッジ種類
    /// </summary>
    public enum BadgeType
    {
        /// <summary>
        /// 地域からのお知らせ通知
        /// </summary>
        AreaNotification = 1,

        /// <summary>
        /// ユーザーからのお知らせ通知
        /// </summary>
        UserNotification = 2,
    }
}
