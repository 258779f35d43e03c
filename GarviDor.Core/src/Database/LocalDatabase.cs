/*
 * Builds the app's SQLite schema and seeds master data. Initialization creates a table for each
 * entity, then passes the same connection to a registered IDatabaseDelegate for extra setup.
 * InsertAllMaster seeds only the LGImageManage table from a CSV, so it should follow
 * Initialization, which creates that table.
 */
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Models.Logic;
using MvvmCross.Platform;
using SQLite;

namespace GarviDor.Core.Database
{
    public class LocalDatabase
    {
        public static string DBFileName = "ValsatoDatabaseNew.db";

        public void Initialization(SQLiteConnection connection)
        {
            connection.CreateTable<Schedule>();
            connection.CreateTable<Child>();
            connection.CreateTable<Anniversary>();
            connection.CreateTable<Notification>();
            connection.CreateTable<InjectionReservation>();
            connection.CreateTable<LGImageManage>();
            connection.CreateTable<LGVaccineRecord>();
            connection.CreateTable<MyPlan>();
            connection.CreateTable<HealthCareNurse>();
            connection.CreateTable<GenreInfo>();
            connection.CreateTable<MyPlanForRandom>();
            IDatabaseDelegate database;
            // TryResolve returns false when nothing is registered, and setup then ends after the
            // core tables.
            if (Mvx.TryResolve(out database))
            {
                database.Initialization(connection);
            }
        }

        public void InsertAllMaster(SQLiteConnection connection)
        {
            InsertLGImageMaster(connection);
        }

        public void InsertLGImageMaster(SQLiteConnection connection)
        {
            /* Insert CSV file of LGImageMaster.
                */
            this.masterDataLogic.InsertCSV<LGImageManage>(connection, "LGImageManageMaster.csv", true);
        }

        MasterDataLogic masterDataLogic = new MasterDataLogic();
    }
}
