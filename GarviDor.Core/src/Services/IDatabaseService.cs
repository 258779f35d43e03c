/*
 * Database setup contract: initialise, check whether a version needs migration, and migrate with
 * an int callback.
 */
using System;
namespace GarviDor.Core.Services
{
    public interface IDatabaseService
    {
        void InitializeDatabase();
        void MigrateDatabase(int localDBVersion, Action<int> updateSucceedVersion);
        bool NeedMigration(int dbVersion);
        void UpdateNotice();
    }
}
