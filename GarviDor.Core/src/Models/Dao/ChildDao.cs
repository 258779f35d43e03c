/*
 * Reads Child rows through the shared SQLite connection, taking a lock on that connection for each
 * query. Each lookup returns either one row, or null when nothing matches, or a list that is empty
 * when no rows match.
 */
using System.Collections.Generic;
using System.Linq;
using GarviDor.Core.Models.Entity;
using SQLite;

namespace GarviDor.Core.Models.Dao
{
    public class ChildDao : BaseDao<Child>
    {

        public ChildDao(SQLiteConnection connection) : base(connection)
        {
        }

        /// <summary>
        /// Returns the first row whose ChildId equals the argument, or null if none does.
        /// </summary>
        public Child FindById(string childId)
        {
            lock (_connection)
            {
                return _connection.Table<Child>().Where(x => x.ChildId == childId).FirstOrDefault();
            }
        }

        public List<Child> FindAllChilds()
        {
            lock (_connection)
            {
                return _connection.Table<Child>().OrderBy(x => x.ChildType).OrderBy(x => x.Birthday).ToList();
            }
        }

        /// <summary>
        /// Only rows with ChildType 1, earliest Birthday first.
        /// </summary>
        public List<Child> FindBabys()
        {
            lock (_connection)
            {
                return _connection.Table<Child>().Where(x => x.ChildType == 1).OrderBy(x => x.Birthday).ToList();

            }
        }

        /// <summary>
        /// Returns the first row with ChildType 0, or null when there is none.
        /// </summary>
        public Child FindFetus()
        {
            lock (_connection)
            {
                Child child = null;
                child = _connection.Table<Child>().Where(x => x.ChildType == 0).FirstOrDefault();

                return child;
            }
        }
    }
}
