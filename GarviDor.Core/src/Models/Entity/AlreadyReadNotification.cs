/*
 * SQLite row marking one notification as read, matched by NotificationLogic on NotificationType,
 * Keyword and, for some types, ChildId.
 */
using SQLite;


namespace GarviDor.Core.Models.Entity
{
    public class AlreadyReadNotification
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string NotificationType { get; set; }
        public string Keyword { get; set; }
        public string ChildId { get; set; }

        public string RegistDate { get; set; }
        public string UpdateDate { get; set; }
    }
}
