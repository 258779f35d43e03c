/*
 * Reads InjectionReservation rows from SQLite; beyond BaseDao, it adds one query that returns the
 * whole table.
 */
using System.Collections.Generic;
using System.Linq;
using GarviDor.Core.Models.Entity;
using SQLite;

namespace GarviDor.Core.Models.Dao
{
    public class InjectionReservationDao : BaseDao<InjectionReservation>
    {
        public InjectionReservationDao(SQLiteConnection connection) : base(connection)
        {
        }

        /// <summary>
        /// Every stored reservation, as the sync saved them.
        /// </summary>
        public List<InjectionReservation> GetInjectionReservations()
        {
            // Locks on the connection itself, as the other DAOs here do, so this read never
            // overlaps their work.
            lock (_connection)
            {
                // The result is unfiltered and unordered; an empty table gives an empty list, not
                // null.
                return _connection.Table<InjectionReservation>().ToList();
            }
        }
    }
}
