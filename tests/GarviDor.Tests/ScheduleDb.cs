/*
 * Builds a throwaway copy of the local database for in-process tests. The constructor points the
 * sqlite factory's static base path and the settings file at a fresh temp folder. It then
 * registers a settings singleton, lets DatabaseService create the schema, and opens one connection
 * that Add and the tests share. Dispose resets the static path and removes the folder, so each
 * instance should be disposed before the next one is built.
 */
using System;
using System.IO;
using BribeVio.Core.Utils;
using GarviDor.Core;
using GarviDor.Core.Database;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using MvvmCross.Plugins.Sqlite;
using SQLite;

namespace GarviDor.Tests
{
    /// <summary>The app's local database in a temp folder, for in-process tests of the schedule rules.</summary>
    internal sealed class ScheduleDb : IDisposable
    {
        private readonly string _dir = Directory.CreateTempSubdirectory("garvidor-sched").FullName;
        public MvxSqliteConnectionFactory Factory { get; } = new MvxSqliteConnectionFactory();
        public SQLiteConnection Connection { get; }

        public ScheduleDb()
        {
            // BasePath is static and process-wide, so it is set before the database is created and
            // stays set until Dispose.
            MvxSqliteConnectionFactory.BasePath = _dir;
            Acr.Settings.Settings.Local.FilePath = Path.Combine(_dir, "settings.json");
            MvvmCross.Mvx.IoCProvider.RegisterSingleton<ISettings>(new Settings_BribeVio());
            new DatabaseService(Factory).InitializeDatabase();
            Connection = Factory.GetConnection(LocalDatabase.DBFileName);
        }

        /// <summary>A schedule row as the data sync writes it (date yyyy/MM/dd, reminded at 08:00 of that day).</summary>
        public void Add(string date, int category, int subCategory = 0, int scheduleType = 1, string reservation = "")
        {
            // Example: date "2025/03/01" gives ScheduleDatetime "202503010800". Every row is tied
            // to child "c1".
            Connection.Insert(new Schedule { ScheduleDate = date, ScheduleDatetime = date.Replace("/", "") + "0800", Category = category,
                SubCategory = subCategory, ScheduleType = scheduleType, Reservation = reservation, Childs = "c1" });
        }

        public ScheduleService Schedules() => new ScheduleService(Factory, new LocalPushService(Factory));

        public void Dispose()
        {
            Connection.Close();
            // Cleared so a later test does not inherit this folder.
            MvxSqliteConnectionFactory.BasePath = null;
            // A delete that hits an IOException, such as a file still held open, is dropped and
            // leaves the folder behind.
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }
    }
}
