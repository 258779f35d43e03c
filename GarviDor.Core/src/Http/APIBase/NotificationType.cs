using GarviDor.Core.Enums;

namespace GarviDor.Core.Http.APIBase
{
    /// <summary>
    /// Notification kinds as the badge total reads NotificationContent.NotificationType; where a
    /// kind has a member in NotificationTypeEnum it takes its value.
    /// </summary>
    public static class NotificationType
    {
        public const int Schedule = (int)NotificationTypeEnum.ProgramNotification;
        public const int System = (int)NotificationTypeEnum.OperationNotification;
        public const int Event = (int)NotificationTypeEnum.EventNotification;
        public const int EventReserve = (int)NotificationTypeEnum.JiimoNotification;
        public const int PersonalNotif = 103;
        public const int TimeLine = 101;
        public const int Coupon = 102;
    }

    /// <summary>
    /// The badge kinds sent in BadgeTotalRequest.BadgeType.
    /// </summary>
    public static class BadgeEnum
    {
        public const int Event = 1;
        public const int Schedule = 2;
        public const int TimeLine = 3;
        public const int Coupon = 4;
        public const int Notification = 5;
    }
}
