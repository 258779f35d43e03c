/*
 * Reads anniversary records for a child from the local SQLite database. The connection is opened
 * once from the factory in the constructor, and each lookup wraps it in a new AnniversaryDao.
 */
using System.Collections.Generic;
using GarviDor.Core.Database;
using GarviDor.Core.Models.Dao;
using GarviDor.Core.Models.Entity;
using MvvmCross.Plugins.Sqlite;
using SQLite;

namespace GarviDor.Core.Services
{
    public class AnniversaryService : IAnniversaryService
    {
        private readonly SQLiteConnection _connection;

        public AnniversaryService(IMvxSqliteConnectionFactory factory)
        {
            _connection = factory.GetConnection(LocalDatabase.DBFileName);
        }

        public List<Anniversary> FindById(string childId)
        {
            var anniversaryDao = new AnniversaryDao(_connection);
            return anniversaryDao.FindById(childId);
        }
    }
}
