using System.Linq;

namespace BribeVio.Core.Views
{
    /// <summary>
    /// Calendar range data for the vaccine schedule graph; every date is carried as a string, so
    /// parsing and format agreement are left to whoever reads these values.
    /// </summary>
    public class LGVaccineScheduleCalendarGraphData
    {
        /// <summary>
        ///     from api getservicecategory
        ///     LGVaccineScheduleStartDate
        /// </summary>
        public string LGVaccineScheduleStartDate { get; set; }
        
        /// <summary>
        ///     from api getservicecategory
        ///     LGVaccineScheduleEndDate
        /// </summary>
        public string LGVaccineScheduleEndDate { get; set; }
        
        /// <summary>
        ///     carendar default date
        ///     current day
        /// </summary>
        public string DefaultDate { get; set; }
        
        /// <summary>
        ///     Schedule Date Begin
        ///     new child = pregnantbabybirthday
        ///     other = birthday child
        /// </summary>
        public string ScheduledDateBegin { get; set; }
        
        /// <summary>
        ///     covert from ScheduleDateBegin
        /// </summary>
        public string ScheduledDateEnd { get; set; }
    }
}
