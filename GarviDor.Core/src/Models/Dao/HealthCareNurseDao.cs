/*
 * Gives HealthCareNurse rows only what BaseDao offers over the passed SQLite connection.
 */
using GarviDor.Core.Models.Entity;
using SQLite;

namespace GarviDor.Core.Models.Dao
{
    public class HealthCareNurseDao : BaseDao<HealthCareNurse>
    {
        public HealthCareNurseDao(SQLiteConnection connection) : base(connection)
        {
        }
    }
}
