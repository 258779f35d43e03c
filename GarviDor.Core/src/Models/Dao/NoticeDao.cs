using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GarviDor.Core.Models.Entity;
using SQLite;

namespace GarviDor.Core.Models.Dao
{
    public class NoticeDao : BaseDao<Notice>
    {
        public NoticeDao(SQLiteConnection connection) : base(connection)
        {
        }

        /// <summary>
        /// Notices still to be shown whose StartDate..EndDate period (both days included) holds today; a
        /// missing date leaves that side open. Lowest Id first.
        /// </summary>
        public List<Notice> FindNeedShowNoticeByDate()
        {
            lock (_connection)
            {
                var today = DateTime.Today;
                return _connection.Table<Notice>().Where(x => x.IsNeedShow).OrderBy(x => x.Id).ToList()
                    .Where(x => (ParseDate(x.StartDate) ?? DateTime.MinValue) <= today && today <= (ParseDate(x.EndDate) ?? DateTime.MaxValue))
                    .ToList();
            }
        }

        private static DateTime? ParseDate(string text)
        {
            DateTime date;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : (DateTime?)null;
        }
    }
}
