/*
 * Checks the database set-up on a fresh install and the migration of an old database. Each test
 * gets its own temp folder as the static MvxSqliteConnectionFactory.BasePath, which Dispose clears
 * afterwards.
 */
using System;
using System.IO;
using GarviDor;
using GarviDor.Core.Database;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using MvvmCross.Plugins.Sqlite;
using Xunit;

namespace GarviDor.Tests
{
    // the database set-up that SplashViewModel.InitializeDatabase runs through DatabaseService.
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a separate folder.
        /// </summary>
        private readonly string _dir = Directory.CreateTempSubdirectory("garvidor-db").FullName;

        public DatabaseTests()
        {
            MvxSqliteConnectionFactory.BasePath = _dir;
        }

        public void Dispose()
        {
            // BasePath is static, so it is cleared to keep later tests from using this folder.
            MvxSqliteConnectionFactory.BasePath = null;
        }

        private DatabaseService NewService() => new DatabaseService(new MvxSqliteConnectionFactory());

        [Fact]
        public void FreshInstallCreatesTablesAndLoadsMasterWithoutMigration()
        {
            var service = NewService();

            // Asked before InitializeDatabase: with no database yet, version 1 needs no migration.
            Assert.False(service.NeedMigration(1));
            service.InitializeDatabase();

            var connection = new MvxSqliteConnectionFactory().GetConnection(LocalDatabase.DBFileName);
            Assert.True(connection.GetTableInfo("Child").Count > 0);
            Assert.True(connection.Table<LGImageManage>().Count() > 0);
        }

        [Fact]
        public void OldDatabaseIsMigratedStepByStepToCurrentVersion()
        {
            NewService().InitializeDatabase();
            var connection = new MvxSqliteConnectionFactory().GetConnection(LocalDatabase.DBFileName);
            // Emptying the master table proves that the migration below loads it again.
            connection.DeleteAll<LGImageManage>();
            var service = NewService();

            Assert.True(service.NeedMigration(99));
            Assert.False(service.NeedMigration(LocalDatabaseMigration.UpdatedDBVersion));
            var reported = new System.Collections.Generic.List<int>();
            // From version 99 the callback gets each step: 101, then 102.
            service.MigrateDatabase(99, reported.Add);

            Assert.Equal(new[] { 101, 102 }, reported);
            Assert.True(connection.Table<LGImageManage>().Count() > 0);
        }
    }
}
