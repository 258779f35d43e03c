/*
 * Gives Notification rows only BaseDao's operations over the passed SQLite connection.
 */
using GarviDor.Core.Models.Entity;
using SQLite;

namespace GarviDor.Core.Models.Dao
{
    public class NotificationDao : BaseDao<Notification>
    {
        public NotificationDao(SQLiteConnection connection) : base(connection)
        {
        }
    }
}
