/*
 * SQLite row for one calendar entry, keyed by an auto-incremented ScheduleId.
 */
using SQLite;
using MvvmCross.Core.ViewModels;

namespace GarviDor.Core.Models.Entity
{
    public class Schedule
    {
        [PrimaryKey, AutoIncrement]
        public int ScheduleId { get; set; }
        /// <summary>
        /// NotificationLogic compares this text by ordinal order with "yyyy/MM/dd" strings, so it
        /// has to use that zero-padded format to sort by date.
        /// </summary>
        public string ScheduleDate { get; set; }
        public string ScheduleDatetime { get; set; }
        public int ScheduleType { get; set; }
        public string Reservation { get; set; }
        public int Category { get; set; }
        public int SubCategory { get; set; }
        public string ForeignId { get; set; }
        /// <summary>
        /// NotificationLogic compares this with a single child id using ==, so a row is matched
        /// only when it holds exactly that id.
        /// </summary>
        public string Childs { get; set; }
        public string Memo { get; set; }
        public string RegistDate { get; set; }
        public string UpdateDate { get; set; }
    }
}
