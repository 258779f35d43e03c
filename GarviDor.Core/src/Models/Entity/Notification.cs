/*
 * SQLite row for one notification. The auto-incremented Id is the table key, and NotificationId is
 * stored separately, so the same NotificationId can appear more than once.
 */
using System;
using SQLite;

namespace GarviDor.Core.Models.Entity
{
    public class Notification
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int NotificationId { get; set; }
        public string Title { get; set; }
        public int Type { get; set; }
        public string LinkURL { get; set; }
        public DateTime? Date { get; set; }
        public string ItemId { get; set; }

        public string RegistDate { get; set; }
        public string UpdateDate { get; set; }
    }
}
