/*
 * Three source views for a daily schedule, numbered 0 to 2.
 */
namespace GarviDor.Core.Enums
{
    public enum DailyScheduleViewSourceEnum
    {
        TopView = 0,
        CalendarView = 1,
        VaccineScheduleView = 2
    }
}
