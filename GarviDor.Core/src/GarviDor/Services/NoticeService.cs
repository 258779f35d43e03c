/*
 * Reads and retires notices stored in the local SQLite database through NoticeDao. It also keeps a
 * show-notice flag for callers to toggle. That flag lives only in this instance's memory, starts
 * false and is never written to the database.
 */
using GarviDor.Core.Database;
using GarviDor.Core.Enums;
using GarviDor.Core.Models.Dao;
using GarviDor.Core.Models.Entity;
using MvvmCross.Plugins.Sqlite;
using SQLite;
using System;
using System.Linq;

namespace GarviDor.Services
{
    public class NoticeService : INoticeService
    {
        private readonly SQLiteConnection _connection;
        private bool _isShowNotice = false;

        public NoticeService(IMvxSqliteConnectionFactory factory)
        {
            _connection = factory.GetConnection(LocalDatabase.DBFileName, true);
        }

        public bool GetIsShowNotice()
        {
            return _isShowNotice;
        }

        public Notice GetNotice()
        {
            var noticeDao = new NoticeDao(_connection);
            var needShowNoticeList = noticeDao.FindNeedShowNoticeByDate();
            // Takes the first notice the DAO reports as needing display, in the DAO's order, or
            // null when there is none.
            var notice = needShowNoticeList.FirstOrDefault();
            return notice;
        }

        public void SetIsShowNotice(bool isShow)
        {
            _isShowNotice = isShow;
        }

        public void SetNoticeToDiscard(Notice notice)
        {
            var noticeDao = new NoticeDao(_connection);
            if (notice != null)
            {
                notice.IsNeedShow = false;
                noticeDao.Update(notice);
            }
            else
            {
                // With no notice given, every notice currently needing display is retired except
                // those of the Constant type, which keep showing.
                var needShowNoticeList = noticeDao.FindNeedShowNoticeByDate();
                foreach (Notice nn in needShowNoticeList)
                {
                    if ((int)NoticeEnum.Constant != nn.Type)
                    {
                        nn.IsNeedShow = false;
                        noticeDao.Update(nn);
                    }
                }
            }
        }
    }
}
