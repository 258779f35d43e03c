/*
 * Opens the local database connection once at construction. Each GraphData call then builds the
 * calendar event data through a new ScheduleLogic on that connection.
 */
using GarviDor.Core.Database;
using GarviDor.Core.Models.Dao;
using GarviDor.Core.Loader;
using GarviDor.Core.Views;
using GarviDor.Core.Models.Logic;
using MvvmCross.Plugins.Sqlite;
using SQLite;

namespace GarviDor.Core.Services
{
    public class CalendarService : ICalendarService
    {
        /// <summary>
        /// connection
        /// </summary>
        private readonly SQLiteConnection _connection;

        public CalendarService(IMvxSqliteConnectionFactory factory)
        {
            _connection = factory.GetConnection(LocalDatabase.DBFileName);
        }

        public CalendarGraphData GraphData()
        {
            // The data is rebuilt from the database on every call, with nothing kept between
            // calls.
            var logic = new ScheduleLogic(_connection);
            var data = logic.ConvertCalendarGraphData();
            return data;
        }

    }
}
