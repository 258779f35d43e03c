using System.Collections.Generic;
using System.Linq;
using GarviDor.Core.Models.Entity;
using SQLite;

namespace GarviDor.Core.Models.Dao
{
    public class MyPlanForRandomDao : BaseDao<MyPlanForRandom>
    {
        public MyPlanForRandomDao(SQLiteConnection connection) : base(connection)
        {
        }

        /// <summary>
        /// Every plan stored for the child; empty when there is none.
        /// </summary>
        public List<MyPlanForRandom> FindByChildId(string childId)
        {
            lock (_connection)
            {
                return _connection.Table<MyPlanForRandom>().Where(x => x.ChildId == childId).ToList();
            }
        }
    }
}
