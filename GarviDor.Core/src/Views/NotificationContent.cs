/*
 * Defines a notification row and a keyed group of rows. NotificationGroup is itself a list of
 * NotificationContent with a Key, so a group can be enumerated like its items while exposing that
 * Key.
 */
namespace GarviDor.Core.Views
{
    using System.Collections.Generic;

    public class NotificationGroup : List<NotificationContent>
    {
        public string Key { get; set; }

        /// <summary>
        /// base(items) copies the sequence into the list, and a null items throws
        /// ArgumentNullException from List.
        /// </summary>
        public NotificationGroup(string key, IEnumerable<NotificationContent> items) : base(items)
        {
            this.Key = key;
        }
    }

    public class NotificationContent
    {
        public int NotificationType { get; set; }
        public string ChildId { get; set; }
        public string Name { get; set; }
        public int? ChildColor { get; set; }
        public string ForeignID { get; set; }
        public string SelectedDate { get; set; }
        public string Message { get; set; }
        public string DisplayDate { get; set; }
        public int GroupType { get; set; }
        public string LinkURL { get; set; }
        public byte Status { get; set; }
        public bool HaveRead { get; set; }
    }
}
