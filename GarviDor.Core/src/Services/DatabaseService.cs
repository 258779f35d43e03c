/*
 * Sets up, migrates and refreshes the local SQLite database through one connection taken from the
 * factory at construction. Each method builds its own helper (LocalDatabase,
 * LocalDatabaseMigration or NoticeLogic) around that shared connection, so no other state is kept
 * between calls.
 */
using GarviDor.Core.Database;
using GarviDor.Core.Models.Logic;
using MvvmCross.Plugins.Sqlite;
using SQLite;

namespace GarviDor.Core.Services
{
    public class DatabaseService : IDatabaseService
    {
        private readonly SQLiteConnection _connection;

        public DatabaseService(IMvxSqliteConnectionFactory factory)
        {
            _connection = factory.GetConnection(LocalDatabase.DBFileName);
        }

        public void InitializeDatabase()
        {
            var localDatabase = new LocalDatabase();
            // Initialization runs before InsertAllMaster, and both use the same connection.
            localDatabase.Initialization(_connection);
            localDatabase.InsertAllMaster(_connection);
        }

        public void MigrateDatabase(int localDBVersion, System.Action<int> updateSucceedVersion)
        {
            var migration = new LocalDatabaseMigration();
            migration.Migration(_connection, localDBVersion, updateSucceedVersion);
        }

        public bool NeedMigration(int dbVersion)
        {
            // GetTableInfo lists the Child table's columns, so Count > 0 means the table exists. A
            // database with that table at version 101 needs migration; a fresh one without it
            // never does, whatever the version.
            if (_connection.GetTableInfo("Child").Count > 0 && dbVersion < 102)
            {
                return true;
            }
            return false;
        }

        public void UpdateNotice()
        {
            var noticeLogic = new NoticeLogic(_connection);
            noticeLogic.UpdateNotice();
        }
    }
}
