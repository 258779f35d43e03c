/*
 * Schedule list item in two forms. The parameterless constructor makes an add-new entry with id 0,
 * an empty title and AddScheduleFlag true; the Schedule constructor copies Reservation and
 * ScheduleId from an existing record with the flag false, and throws on a null schedule.
 */
namespace GarviDor.Core.Views
{
    using GarviDor.Core.Bootstrap;
    using GarviDor.Core.Models.Entity;
    using GarviDor.Core.Models.Logic;
    using MvvmCross.Core.ViewModels;

    public class ScheduleDto
    {
        public int ScheduleId { get; set; }
        public string ScheduleTitle { get; set; }
        public bool AddScheduleFlag { get; set; }

        public ScheduleDto()
        {
            ScheduleTitle = string.Empty;
            AddScheduleFlag = true;
            ScheduleId = 0;
        }

        public ScheduleDto(Schedule schedule)
        {
            ScheduleTitle = schedule.Reservation;
            AddScheduleFlag = false;
            ScheduleId = schedule.ScheduleId;
        }
    }
}
