using System.Collections.Generic;
using System.Linq;
using GarviDor.Core.Models.Entity;
using SQLite;

namespace GarviDor.Core.Models.Dao
{
    public class AnniversaryDao : BaseDao<Anniversary>
    {
        public AnniversaryDao(SQLiteConnection connection) : base(connection)
        {
        }

        /// <summary>
        /// The anniversaries of one child, in the order they were saved.
        /// </summary>
        public List<Anniversary> FindById(string childId)
        {
            lock (_connection)
            {
                return _connection.Table<Anniversary>().Where(x => x.ChildId == childId).OrderBy(x => x.Id).ToList();
            }
        }
    }
}
