/*
 * Replaces the stored Notice rows with the contents of the downloaded notice CSV inside one SQLite
 * transaction, then deletes the CSV.
 */
using GarviDor.Core.Models.Dao;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Utils;
using MvvmCross.Platform;
using SQLite;
using System;

namespace GarviDor.Core.Models.Logic
{
    public class NoticeLogic
    {
        SQLiteConnection _connection;
        MasterDataLogic masterDataLogic = new MasterDataLogic();
        public NoticeLogic(SQLiteConnection connection)
        {
            _connection = connection;
        }

        public void UpdateNotice()
        {
            var fileUtil = Mvx.Resolve<IFileUtil>();

            try
            {
                _connection.BeginTransaction();

                var dao = new NoticeDao(_connection);
                // The current rows are read before DeleteAll and then passed to the import
                // together with the CSV path.
                var list = dao.FindAll();
                dao.DeleteAll();

                masterDataLogic.InsertDownloadNoticeCSV<Notice>(_connection, fileUtil.NoticeCSVFilePath(), list, false);


                _connection.Commit();
            }
            catch (Exception)
            {
                _connection.Rollback();
                // After the rollback the exception is rethrown, so the delete below is skipped and
                // the CSV stays on disk.
                throw;
            }
            // This line is reached only after a commit, so the file is removed only once its rows
            // are stored.
            fileUtil.DeleteFile(fileUtil.NoticeCSVFilePath());
        }
    }
}
