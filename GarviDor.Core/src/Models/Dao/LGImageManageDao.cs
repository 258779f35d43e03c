/*
 * Adds a lookup of one LGImageManage row by LGCode to the inherited table access.
 */
using System.Linq;
using SQLite;

namespace GarviDor.Core.Models.Dao
{
    public class LGImageManageDao : BaseDao<LGImageManage>
    {
        public LGImageManageDao(SQLiteConnection connection)
            : base(connection)
        {
        }

        public LGImageManage FindImageByCode(int LGCode)
        {
            lock (_connection)
            {
                // Yields null when no row has that code, since FirstOrDefault is used.
                return _connection.Table<LGImageManage>().Where(x => x.LGCode == LGCode).FirstOrDefault();
            }
        }
    }
}
