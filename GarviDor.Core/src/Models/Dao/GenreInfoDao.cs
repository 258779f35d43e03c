/*
 * Stores one genre's selection flag in SQLite, finding the row by GenreID while holding the shared
 * connection's lock.
 */
using System.Linq;
using GarviDor.Core.Models.Entity;
using SQLite;

namespace GarviDor.Core.Models.Dao
{
    public class GenreInfoDao : BaseDao<GenreInfo>
    {
        public GenreInfoDao(SQLiteConnection connection) : base(connection)
        {
        }

        /// <summary>
        /// Sets the selection of one genre; an unknown id changes nothing.
        /// </summary>
        public int Update(int genreId, bool isSelected)
        {
            lock (_connection)
            {
                // FirstOrDefault takes the first row with this GenreID, so if ids are duplicated,
                // only one row changes.
                var info = _connection.Table<GenreInfo>().Where(x => x.GenreID == genreId).FirstOrDefault();
                if (info == null)
                {
                    // Zero is the same count that Update reports when it changes no rows.
                    return 0;
                }
                info.IsSelected = isSelected;
                return _connection.Update(info);
            }
        }
    }
}
