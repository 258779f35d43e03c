/*
 * Contract that produces CalendarGraphData and takes no arguments.
 */
using GarviDor.Core.Views;

namespace GarviDor.Core.Services
{
    public interface ICalendarService
    {
        CalendarGraphData GraphData();
    }
}
