/*
 * Plain holder of a schedule type, child ID, foreign ID, selected date and message, with no logic.
 */
namespace GarviDor.Core.Views
{
    public class MenuScheduleContent
    {
        public int ScheduleType { get; set; }
        public string ChildId { get; set; }
        public string ForeignID { get; set; }
        public string SelectedDate { get; set; }
        public string Message { get; set; }
    }
}
