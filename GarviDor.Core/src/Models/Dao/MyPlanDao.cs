using System.Linq;
using GarviDor.Core.Models.Entity;
using SQLite;

namespace GarviDor.Core.Models.Dao
{
    public class MyPlanDao : BaseDao<MyPlan>
    {
        public MyPlanDao(SQLiteConnection connection) : base(connection)
        {
        }

        /// <summary>
        /// The child's plan, or null when none is stored.
        /// </summary>
        public MyPlan FindByChildId(string childId)
        {
            lock (_connection)
            {
                return _connection.Table<MyPlan>().Where(x => x.ChildId == childId).FirstOrDefault();
            }
        }
    }
}
