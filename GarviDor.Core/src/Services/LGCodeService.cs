/*
 * Gives access to LG image records and genre settings stored in the local SQLite database. The
 * service keeps one connection from the factory for its lifetime and wraps it in a fresh DAO in
 * each method, so it holds no state beyond the connection.
 */
using System.Collections.Generic;
using System.Linq;
using GarviDor.Core.Database;
using GarviDor.Core.Models.Dao;
using GarviDor.Core.Models.Entity;
using MvvmCross.Plugins.Sqlite;
using SQLite;

namespace GarviDor.Core.Services
{
    public class LGCodeService : ILGCodeService
    {
        private readonly SQLiteConnection _connection;

        public LGCodeService(IMvxSqliteConnectionFactory factory)
        {
            _connection = factory.GetConnection(LocalDatabase.DBFileName);
        }

        public LGImageManage FindImageByCode(int lGCode)
        {
            var lgImageManageDao = new LGImageManageDao(_connection);
            return lgImageManageDao.FindImageByCode(lGCode);
        }

        public List<GenreInfo> FindAllGenreInfo()
        {
            var dao = new GenreInfoDao(_connection);
            // OrderBy sorts by Order in ascending order and is stable, so genres with equal Order
            // keep the sequence the DAO returned.
            return dao.FindAll().OrderBy(x => x.Order).ToList();
        }
        public void InsertAllGenreInfo(List<GenreInfo> infos)
        {
            var dao = new GenreInfoDao(_connection);
            dao.InsertAll(infos, true);
        }
        public void UpdateSelectGenre(List<GenreInfo> selectedInfos)
        {
            var dao = new GenreInfoDao(_connection);
            // One Update call per item, keyed by GenreID and carrying its IsSelected value; an
            // empty list changes nothing.
            foreach (var info in selectedInfos)
            {
                dao.Update(info.GenreID, info.IsSelected);
            }
        }

        #region Other methods
        public void DeleteAllGenreInfo()
        {
            var dao = new GenreInfoDao(_connection);
            dao.DeleteAll();
        }
        #endregion
    }
}
