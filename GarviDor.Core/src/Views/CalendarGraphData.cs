/*
 * Holds the strings that CalendarGraph writes into its calendar script.
 */
namespace GarviDor.Core.Views
{
    public class CalendarGraphData
    {
        public string EventList { get; set; }

        public string DefaultDate { get; set; }

        public string Height { get; set; }
    }
}
