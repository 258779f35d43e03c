/*
 * Keeps a record in SQLite, through a sqlite-net connection, of which notifications have been
 * marked read. Each finder filters rows to one NotificationType and then matches the key that type
 * uses: Keyword, ChildId, or both. Upsert picks the finder for the record's type. When that finder
 * returns no rows the record is inserted unchanged; otherwise both date fields are set to the
 * current time and the record is updated.
 */
using SQLite;
using GarviDor.Core.Models.Entity;
using System.Collections.Generic;
using System;
using System.Linq;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;

namespace GarviDor.Core.Models.Dao
{
	/// <summary>
	/// Read-marker queries and writes; Insert, Update and the _connection field are inherited from
	/// BaseDao.
	/// </summary>
	public class AlreadyReadNotificationDao : BaseDao<AlreadyReadNotification>
	{
		public AlreadyReadNotificationDao (SQLiteConnection connection) : base (connection)
		{
		}
        //id=keyword
        public List<AlreadyReadNotification> FindProgramByChildIdAndDate(string childId, string keyword)
        {
            // Program markers are per child, so a Keyword read for one child does not count for
            // another. sqlite-net turns this Where lambda into a SQL WHERE clause, and ToList runs
            // the query.
            return _connection.Table<AlreadyReadNotification>().Where(x => 
                x.NotificationType == NotificationTypes.Program
                && x.ChildId == childId
                && x.Keyword.Equals(keyword)
            ).ToList();
        }

        //id=イベントID(おしらせ画面のID)
        public List<AlreadyReadNotification> FindOperationByID(string keyword)
        {
            // Operation markers ignore ChildId, so one row marks the item read for every child.
            return _connection.Table<AlreadyReadNotification>().Where(x =>
                x.NotificationType == NotificationTypes.Operation
                && x.Keyword == keyword
            ).ToList();
        }

        //childId=keyword(KeyCodeの同一性で)
        public List<AlreadyReadNotification> FindSuitableByKeyword(string keyword, string childId)
        {
            // Takes keyword first and childId second, the reverse of the Program and Event
            // finders, but both must match.
            return _connection.Table<AlreadyReadNotification>().Where(x =>
                x.NotificationType == NotificationTypes.Suitable
                && x.Keyword == keyword
                && x.ChildId == childId
            ).ToList();
        }

        //id=ChildId
        public List<AlreadyReadNotification> FindNoVaccineByChildID(string childId)
        {
            // Only ChildId is matched, so any NoVaccine row for the child counts whatever its
            // Keyword. For example, an existing row for child "A" with Keyword "x" also satisfies
            // a lookup for child "A" with Keyword "y".
            return _connection.Table<AlreadyReadNotification>().Where(x =>
                x.NotificationType == NotificationTypes.NoVaccine
                && x.ChildId == childId
            ).ToList();
        }

        /// <summary>
        /// Same key pair as Program (childId, then keyword), applied to Event rows.
        /// </summary>
        public List<AlreadyReadNotification> FindEventByKeyword(string childId, string keyword)
        {
            return _connection.Table<AlreadyReadNotification>().Where(x =>
                x.NotificationType == NotificationTypes.Event
                && x.ChildId == childId
                && x.Keyword == keyword
            ).ToList();
        }


        /// <summary>
        /// Keyword-only, like Operation, so the marker is shared across children.
        /// </summary>
        public List<AlreadyReadNotification> FindJiimoByKeyword(string keyword)
        {
            return _connection.Table<AlreadyReadNotification>().Where(x =>
                x.NotificationType == NotificationTypes.Jiimo
                && x.Keyword == keyword
            ).ToList();
        }

        //id=AcceptanceCode
        public List<AlreadyReadNotification> FindHospitalByKeyword(string keyword, string childId)
        {
            // Same key shape and parameter order as FindSuitableByKeyword, applied to Hospital
            // rows.
            return _connection.Table<AlreadyReadNotification>().Where(x =>
                x.NotificationType == NotificationTypes.Hospital
                && x.Keyword == keyword
                && x.ChildId == childId
            ).ToList();
        }

        //childId=id(おしらせ画面のID) keyword=checkbox
        public List<AlreadyReadNotification> FindJiimoOnlineByKeywordAndId(string keyword, string id)
        {
            // The id argument is compared against the ChildId column, and keyword against Keyword.
            return _connection.Table<AlreadyReadNotification>().Where(x =>
                x.NotificationType == NotificationTypes.JiimoOnline
                && x.Keyword.Equals(keyword)
                && x.ChildId.Equals(id)
            ).ToList();
        }

        /// <summary>
        /// upsert
        /// </summary>
        public int Upsert(AlreadyReadNotification arn)
        {
            // The time is read once before the lookup, so RegistDate and UpdateDate get the same
            // value on the update path.
            var dt = DateUtil.YyyyMMddHHmmssfffStringFromDate(DateTime.Now);
            // A NotificationType with no case here skips the lookup entirely and goes straight to
            // Update.
            switch (arn.NotificationType) {
                case NotificationTypes.Program:
                    var program = this.FindProgramByChildIdAndDate(arn.ChildId, arn.Keyword);
                    if (program == null || program.Count == 0)
                    {
                        return Insert(arn);
                    }
                    // Reaching break means a matching row already exists, so control continues to
                    // the update after the switch.
                    break;
                case NotificationTypes.Operation:
                    var operation = this.FindOperationByID(arn.Keyword);
                    if (operation == null || operation.Count == 0)
                    {
                        return Insert(arn);
                    }
                    break;
                case NotificationTypes.Suitable:
                    var suitable = this.FindSuitableByKeyword(arn.Keyword,arn.ChildId);
                    if (suitable == null || suitable.Count == 0)
                    {
                        return Insert(arn);
                    }
                    break;
                case NotificationTypes.NoVaccine:
                    var novaccine = this.FindNoVaccineByChildID(arn.ChildId);
                    if (novaccine == null || novaccine.Count == 0)
                    {
                        return Insert(arn);
                    }
                    break;
                case NotificationTypes.Event:
                    var myevent = this.FindEventByKeyword(arn.ChildId,arn.Keyword);
                    if (myevent == null || myevent.Count == 0)
                    {
                        return Insert(arn);
                    }
                    break;
                case NotificationTypes.Hospital:
                    var hospital = this.FindHospitalByKeyword(arn.Keyword,arn.ChildId);
                    if (hospital == null || hospital.Count == 0)
                    {
                        return Insert(arn);
                    }
                    break;
                case NotificationTypes.Jiimo:
                    var jiimo = this.FindJiimoByKeyword(arn.Keyword);
                    if (jiimo == null || jiimo.Count == 0)
                    {
                        return Insert(arn);
                    }
                    break;
                case NotificationTypes.JiimoOnline:
                    var jiimoOnline = this.FindJiimoOnlineByKeywordAndId(arn.Keyword,arn.ChildId);
                    if (jiimoOnline == null || jiimoOnline.Count == 0)
                    {
                        return Insert(arn);
                    }
                    break;
            }
            // Dates are set only on the update path; an inserted record keeps whatever dates the
            // caller gave it.
            arn.RegistDate = dt;
            arn.UpdateDate = dt;
            // Passes arn itself to Update, not the row the finder returned, and returns Update's
            // result.
            return Update(arn);
        }
	}
}
