/*
 * Queries and writes Schedule rows on the shared SQLite connection. One group of queries finds the
 * nearest dates before or after a given date that hold schedules. A second group, the LG methods,
 * applies one filter: it drops Category 3 and keeps Category 0 only when SubCategory is non-zero.
 * Upsert chooses between the inherited Insert and Update, and uses LastInsertID to pick an id for
 * new rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarviDor.Core.Models.Entity;
using SQLite;
using System.Linq.Expressions;
namespace GarviDor.Core.Models.Dao
{
    public class ScheduleDao : BaseDao<Schedule>
    {
        public ScheduleDao(SQLiteConnection connection):base(connection){ }

        /// <summary>
        /// Only ScheduleDate is selected, so each returned Schedule carries just its date and
        /// default values elsewhere. Dates are compared as strings, newest first, so the first
        /// element is the nearest earlier date.
        /// </summary>
        public List<Schedule> FindPrevScheduleDay(string currentDate)
        {
            int scheduleType = 3;
            
            // 일정유형이 아닌 것을 조회
            string query = "SELECT DISTINCT ScheduleDate From Schedule WHERE ScheduleDate < ? AND Category != ? ORDER BY ScheduleDate DESC"; 
            return _connection.Query<Schedule>(query, currentDate, scheduleType);
            
        }

        /// <summary>
        /// Mirror of FindPrevScheduleDay: later dates in ascending order, so the first element is
        /// the nearest later date.
        /// </summary>
        public List<Schedule> FindNextScheduleDay(string currentDate)
        {
            int scheduleType = 3;

            // 일정유형이 아닌 것을 조회
            string query = "SELECT DISTINCT ScheduleDate From Schedule WHERE ScheduleDate > ? AND Category != ? ORDER BY ScheduleDate ASC";
            return _connection.Query<Schedule>(query, currentDate, scheduleType);
        }

        public List<Schedule> FindPrevLGScheduleDay(string currentDate)
        {
            int scheduleType = 3;
            int postnatalType = 0;
            int currentType = 0;
            // The WHERE clause is the same filter as the LINQ LG methods. For example, Category 0
            // with SubCategory 2 passes, Category 0 with SubCategory 0 fails, and Category 3
            // always fails.
            string query = "SELECT DISTINCT ScheduleDate From Schedule WHERE ScheduleDate < ? AND ((Category != ? AND Category != ?) OR (Category == ? AND SubCategory != ?)) ORDER BY ScheduleDate DESC";
            return _connection.Query<Schedule>(query, currentDate, scheduleType, postnatalType, currentType, 0);
        }

        public List<Schedule> FindNextLGScheduleDay(string currentDate)
        {
            int scheduleType = 3;
            int postnatalType = 0;
            int currentType = 0;

            string query = "SELECT DISTINCT ScheduleDate From Schedule WHERE ScheduleDate > ? AND ((Category != ? AND Category != ?) OR (Category == ? AND SubCategory != ?)) ORDER BY ScheduleDate ASC";
            return _connection.Query<Schedule>(query, currentDate, scheduleType, postnatalType, currentType, 0);
        }

        public List<Schedule> FindLGSchedulesByDate(string date)
        {
            return _connection.Table<Schedule>().Where(x => x.ScheduleDate == date && x.Category != 3 && (x.Category != 0 || (x.Category == 0 && x.SubCategory != 0))).ToList();
        }

        public List<Schedule> FindAllSchedules()
        {
            return _connection.Table<Schedule>().OrderBy(x => x.ScheduleDate).ToList();
        }

        public List<Schedule> FindAllLGCalendarSchedules()
        {
            return _connection.Table<Schedule>().Where(x => x.Category != 3 && (x.Category != 0 || (x.Category == 0 && x.SubCategory != 0))).OrderBy(x => x.ScheduleDate).ToList();
        }


        /// <summary>
        /// Category 1 rows whose Childs value equals childId exactly, ordered by ForeignId.
        /// </summary>
        public List<Schedule> FindAllEvent(String childId)
        {
            return _connection.Table<Schedule>().Where(x => x.Category == 1 && x.Childs.Equals(childId)).OrderBy(x => x.ForeignId).ToList();
        }

        public Schedule FindByScheduleId(int scheduleId)
        {
            return _connection.Table<Schedule>().Where(x => x.ScheduleId == scheduleId).FirstOrDefault();
        }

        /// <summary>
        /// For a new row with ScheduleId 0, the id becomes the last row's id plus 1, or 1 on an
        /// empty table. For an existing row, the stored RegistDate is kept and only UpdateDate is
        /// refreshed. Timestamps use the 17-digit yyyyMMddHHmmssfff format.
        /// </summary>
        public int Upsert(Schedule schedule)
        {
            string nowDate = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            Schedule temp = FindByScheduleId(schedule.ScheduleId);
            if (temp == null)
            {
                if(schedule.ScheduleId == 0) {
                    schedule.ScheduleId = LastInsertID() + 1;
                }
                schedule.RegistDate = nowDate;
                schedule.UpdateDate = nowDate;
                return Insert(schedule);
            }
            else
            {
                schedule.ScheduleId = temp.ScheduleId;
                schedule.RegistDate = temp.RegistDate;
                schedule.UpdateDate = nowDate;
                return Update(schedule);
            }
        }

        public void DeleteById(int scheduleId)
        {
            string query = "Delete From Schedule Where ScheduleId = ?";
            _connection.Execute(query, scheduleId);
        }
        public void DeleteByCategory(int cagegory)
        {
            string query = "Delete From Schedule Where Category = ?";
            _connection.Execute(query, cagegory);
        }

        /// <summary>
        /// Takes the last row the table query yields, with no explicit ordering, and returns 0 when
        /// the table is empty.
        /// </summary>
        public int LastInsertID()
        {
            lock (_connection)
            {
                Schedule schedule = _connection.Table<Schedule>().LastOrDefault();
                if (schedule == null)
                {
                    return 0;
                }
                return schedule.ScheduleId;
            }
        }

        public List<string> FindAllLGScheduleDates()
        {
            // The filter runs in SQL. After AsEnumerable, the projection, de-duplication and
            // sorting happen in memory.
            return _connection.Table<Schedule>().Where(x => x.Category != 3 && (x.Category != 0 || (x.Category == 0 && x.SubCategory != 0))).AsEnumerable().Select(t => t.ScheduleDate).Distinct().OrderBy(x => x).ToList();
        }
      
    }

}
