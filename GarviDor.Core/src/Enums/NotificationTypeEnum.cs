/*
 * Notification kinds with explicit values; 11 is unused, so ChildAlerm is 12 and Reminder 13.
 */
namespace GarviDor.Core.Enums
{
    public enum NotificationTypeEnum
    {
        ProgramNotification = 0,

        OperationNotification = 1,

        EventNotification = 2,

        SuitableNotification = 3,

        InfantMedicalExamination = 4,

        /// <summary>
        /// お知らせ一覧用　
        /// </summary>
        NotificationTitle = 5,

        ShareNotification = 6,

        HospitalNotification = 7,

        JiimoNotification = 8,

        JiimoOnlineNotification = 9,

        IDLinkNotification = 10,

        /// <summary>
        /// Values jump from 10 to 12, so new members need explicit values.
        /// </summary>
        ChildAlerm = 12,

        Reminder = 13,
    }
}
