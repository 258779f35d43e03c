/*
 * Gives one entity type table access over a shared sqlite-net connection: construction ensures the
 * table exists, then each method forwards to the connection, returning rows or an affected-row
 * count.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace GarviDor.Core.Models.Dao
{
    public abstract class BaseDao<T> where T : new()
    {
        protected readonly SQLiteConnection _connection;

        public BaseDao(SQLiteConnection connection)
        {
            _connection = connection;
            // Done in the constructor so subclass queries can run right after construction.
            _connection.CreateTable<T>();
        }

        public List<T> FindAll()
        {
            return _connection.Table<T>().ToList();
        }

        public int Insert(T entity)
        {
            return _connection.Insert(entity);
        }

        public int InsertAll(IEnumerable<T> entities, bool runInTransaction = true)
        {
            if (entities == null)
            {
                // Null input gives -1, which callers can tell apart from a count of zero rows
                // inserted.
                return -1;
            }

            return _connection.InsertAll(entities, runInTransaction);
        }

        public int Update(T entity)
        {
            return _connection.Update(entity);
        }

        public int UpdateAll(IEnumerable<T> entities)
        {
            return _connection.UpdateAll(entities);
        }

        public int Delete(T entity)
        {
            return _connection.Delete(entity);
        }

        public int DeleteAll()
        {
            return _connection.DeleteAll<T>();
        }
    }
}
