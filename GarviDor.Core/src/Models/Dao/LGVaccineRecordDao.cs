using System;
using System.Collections.Generic;
using System.Linq;
using GarviDor.Core.Models.Entity;
using SQLite;

namespace GarviDor.Core.Models.Dao
{
    public class LGVaccineRecordDao : BaseDao<LGVaccineRecord>
    {
        public LGVaccineRecordDao(SQLiteConnection connection) : base(connection)
        {
        }

        /// <summary>
        /// The child's record of the vaccine scheduled on the given day, or null.
        /// </summary>
        public LGVaccineRecord FindSuitable(string childId, string vaccineId, DateTime scheduledDate)
        {
            lock (_connection)
            {
                return _connection.Table<LGVaccineRecord>().Where(x => x.ChildId == childId && x.VaccineId == vaccineId).ToList()
                    .FirstOrDefault(x => x.ScheduledDate.HasValue && x.ScheduledDate.Value.Date == scheduledDate.Date);
            }
        }

        /// <summary>
        /// Records scheduled or completed on the given day.
        /// </summary>
        public List<LGVaccineRecord> FindAllVaccineRecordByDate(DateTime date)
        {
            return FindAllVaccineRecordByDate(date.Date, date.Date.AddDays(1).AddTicks(-1));
        }

        /// <summary>
        /// Records scheduled or completed between the two times, both included.
        /// </summary>
        public List<LGVaccineRecord> FindAllVaccineRecordByDate(DateTime from, DateTime to)
        {
            lock (_connection)
            {
                return _connection.Table<LGVaccineRecord>().ToList()
                    .Where(x => (x.ScheduledDate >= from && x.ScheduledDate <= to) || (x.CompletionDate >= from && x.CompletionDate <= to))
                    .ToList();
            }
        }
    }
}
