/*
 * Builds display text for a hospital's closed days from its per-weekday flags. The constructor
 * keeps the given SQLite connection for the instance.
 */
using System;
using GarviDor.Core.Http;
using SQLite;
using GarviDor.Core.Models.Dao;
using GarviDor.Core.Utils;
using GarviDor.Core.Models.Entity;

namespace GarviDor
{
    public class SchedulerLogic
    {
        private SQLiteConnection _connection;

        public SchedulerLogic(SQLiteConnection connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// Appends each weekday whose flag is explicitly false, followed by the separator ・, in
        /// Monday-to-Sunday order; a null flag counts as open. For example, Monday and Sunday false
        /// with the rest true or null gives 月曜・日曜. A null hospital, or no closed days, yields an
        /// empty string.
        /// </summary>
        public string CalculateRestDay(GarviDor.Core.Http.Hospital hospital)
        {
            if (hospital == null) { return ""; }

            String dayOfWeekEmpty = "";
            if (hospital.H_Monday.HasValue && !hospital.H_Monday.Value)
            {
                dayOfWeekEmpty += "月曜・";
            }
            if (hospital.H_Tuesday.HasValue && !hospital.H_Tuesday.Value)
            {
                dayOfWeekEmpty += "火曜・";
            }
            if (hospital.H_Wednesday.HasValue && !hospital.H_Wednesday.Value)
            {
                dayOfWeekEmpty += "水曜・";
            }
            if (hospital.H_Thursday.HasValue && !hospital.H_Thursday.Value)
            {
                dayOfWeekEmpty += "木曜・";
            }
            if (hospital.H_Friday.HasValue && !hospital.H_Friday.Value)
            {
                dayOfWeekEmpty += "金曜・";
            }
            if (hospital.H_Saturday.HasValue && !hospital.H_Saturday.Value)
            {
                dayOfWeekEmpty += "土曜・";
            }
            if (hospital.H_Sunday.HasValue && !hospital.H_Sunday.Value)
            {
                dayOfWeekEmpty += "日曜・";
            }

            if (!string.IsNullOrEmpty(dayOfWeekEmpty))
            {
                // Drops the trailing separator left by the last appended day.
                dayOfWeekEmpty = dayOfWeekEmpty.Substring(0, dayOfWeekEmpty.Length - 1);
            }

            return dayOfWeekEmpty;
        }
    }
}
