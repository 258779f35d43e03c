namespace GarviDor.Core.Enums
{
    /// <summary>
    /// Reminder timing categories in declaration order, 0 to 6; Undefine is the last value and
    /// stands for no category.
    /// </summary>
    public enum NotificationCategoryEnum
    {
        /// <summary>
        /// 当日の通知
        /// </summary>
        CurrentDayNotification = 0,

        /// <summary>
        /// 前日の通知
        /// </summary>
        YestodayNotification,

        /// <summary>
        /// 3日前の通知
        /// </summary>
        ThreeDaysBeforeNotification,

        /// <summary>
        /// 1週間前の通知
        /// </summary>
        WeekBeforeNotification,

        /// <summary>
        /// 1ヶ月前の通知
        /// </summary>
        MonthBeforeNotification,

        /// <summary>
        /// ???日前(通常通知)
        /// </summary>
        ScheduledDateNotification,

        /// <summary>
        /// 通知ヌル
        /// </summary>
        Undefine
    }
}
