/*
 * Parameter bag for one local notification: its notify and occurs times, category values, content,
 * count, schedule type, child ID and a vaccination-record flag, with no behavior beyond its
 * defaults.
 */
namespace GarviDor.Core.Views
{
    using GarviDor.Core.Enums;

    public class LocalNotificationParam
    {
        public string NotificateDatetime { get; set; }
        public string OccursDatetime { get; set; }
        public NotificationCategoryEnum NotificationCategory { get; set; }
        public int Category { get; set; }
        public int SubCategory { get; set; }
        public string Content { get; set; }
        public int NotificationCount { get; set; }
        public int ScheduleType { get; set; }
        public string ChildId { get; set; }
        public bool IsVaccinationRecordPromotion { get; set; }


        /// <summary>
        /// Strings start empty rather than null and the category starts as Undefine; Category and
        /// SubCategory are left at their default of 0.
        /// </summary>
        public LocalNotificationParam()
        {
            this.NotificateDatetime = string.Empty;
            this.OccursDatetime = string.Empty;
            this.ChildId = string.Empty;
            this.NotificationCategory = NotificationCategoryEnum.Undefine;
            this.Content = string.Empty;
            this.NotificationCount = 0;
            this.ScheduleType = 0;
            this.IsVaccinationRecordPromotion = false;
        }
    }
}
