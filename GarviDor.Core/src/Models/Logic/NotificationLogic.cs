/*
 * Records and checks which notification entries the user has read, using AlreadyReadNotification
 * rows. GetReadStatu tests one NotificationContent against a list of read rows that the caller has
 * already loaded, and SetReadStatu writes rows for a batch through
 * AlreadyReadNotificationDao.Upsert. Both methods switch on the same numeric NotificationType
 * codes and map each code to a type text plus the fields stored as ChildId and Keyword. If a
 * mapping changes in only one method, entries of that type never count as read. Type 3 is the
 * exception in both methods: it expands into one row for each matching schedule entry of the child
 * dated up to seven days ahead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarviDor.Core.Models.Dao;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Views;
using SQLite;
using GarviDor.Core.Utils;

namespace GarviDor.Core.Models.Logic
{
    public class NotificationLogic
    {
        SQLiteConnection _connection;

        public NotificationLogic(SQLiteConnection connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// Returns true only when alreadylist holds a matching row. An unknown type code or a
        /// missing match returns false. Rows that SetReadStatu upserts later are not seen until the
        /// caller reloads the list.
        /// </summary>
        public bool GetReadStatu(NotificationContent content, List<AlreadyReadNotification> alreadylist)
        {
            switch (content.NotificationType)
            {
                //Operation
                case 1:
                    {
                        // Operation matches on Keyword equal to ForeignID alone and ignores
                        // ChildId, so one read row covers every child.
                        var alreadyread = alreadylist.FirstOrDefault(x => "Operation".Equals(x.NotificationType) && x.Keyword.Equals(content.ForeignID));
                        if (alreadyread != null)
                        {
                            return true;
                        }
                    }
                    break;
                //Program
                case 0:
                    {
                        // Program matches per child, with SelectedDate used as the keyword.
                        var alreadyread = alreadylist.FirstOrDefault(x => content.ChildId.Equals(x.ChildId) && content.SelectedDate.Equals(x.Keyword) && "Program".Equals(x.NotificationType));
                        if (alreadyread != null)
                        {
                            return true;
                        }
                    }
                    break;
                //Suitable
                case 3:
                    {
                        var scheduleDao = new ScheduleDao(_connection);
                        var LGVaccineRecordDao = new LGVaccineRecordDao(_connection);
                        // Matching schedule rows have Category 0, SubCategory 0, Childs equal to
                        // this child, and a date string ordinally at or before today plus seven
                        // days. A row dated three days ago or six days ahead is included; one
                        // dated eight days ahead is not.
                        var list = scheduleDao.FindAll().Where(x =>
                        {
                            return string.Compare(x.ScheduleDate, DateTime.Today.AddDays(7).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal) <= 0;
                        }).Where(x => x.Category == 0 && x.SubCategory == 0 && x.Childs == content.ChildId).ToList();
                        // The read Suitable rows of this child are narrowed once here, so the loop
                        // does not rescan the whole list for each entry.
                        var alreadylistTemp = alreadylist.FindAll(x => "Suitable".Equals(x.NotificationType) && content.ChildId.Equals(x.ChildId)).ToList();


                        foreach (var item in list)
                        {

                            var scheduledDate = DateUtil.DateFromYyyyMMddSlashString(item.ScheduleDate);
                            var lgVaccineRecord = LGVaccineRecordDao.FindSuitable(item.Childs, item.ForeignId, scheduledDate);
                            if (lgVaccineRecord != null)
                            {
                                // The keyword becomes ForeignId followed by Phase and Step. For
                                // example, "V001" with Phase 1 and Step 2 becomes "V00112". Only
                                // the loaded object changes; nothing here writes it back.
                                item.ForeignId = item.ForeignId + lgVaccineRecord.Phase + lgVaccineRecord.Step;
                            }


                            // If any schedule entry has no read row, the whole notification is
                            // unread. With no entries in range the loop does not run, and the
                            // method returns true.
                            var already_read = alreadylistTemp.Where(x => item.ForeignId.Equals(x.Keyword)).ToList();
                            if (already_read == null || already_read.Count == 0)
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                //Event
                case 2:
                    {
                        var alreadyread = alreadylist.FirstOrDefault(x => content.ChildId.Equals(x.ChildId) && content.ForeignID.Equals(x.Keyword) && "Event".Equals(x.NotificationType));
                        if (alreadyread != null)
                        {
                            return true;
                        }
                    }
                    break;
                //Hospital
                case 7:
                    {
                        // Hospital stores the content's ForeignID in the ChildId column, not its
                        // ChildId, and SetReadStatu does the same.
                        var alreadyread = alreadylist.FirstOrDefault(x => content.ForeignID.Equals(x.ChildId) && content.SelectedDate.Equals(x.Keyword) && "Hospital".Equals(x.NotificationType));
                        if (alreadyread != null)
                        {
                            return true;
                        }
                    }
                    break;
                //Jiimo
                case 8:
                    {
                        // Jiimo matches only on LinkURL as the keyword, so the read state is
                        // shared across children.
                        var alreadyread = alreadylist.FirstOrDefault(x => "Jiimo".Equals(x.NotificationType) && x.Keyword.Equals(content.LinkURL));
                        if (alreadyread != null)
                        {
                            return true;
                        }
                    }
                    break;
                //JiimoOnline
                case 9:
                    {
                        // JiimoOnline uses the Status text as the keyword and ForeignID as the
                        // child, so a change in Status makes the entry unread again.
                        var alreadyread = alreadylist.FirstOrDefault(x => "JiimoOnline".Equals(x.NotificationType) && x.Keyword.Equals(content.Status.ToString()) && x.ChildId.Equals(content.ForeignID));
                        if (alreadyread != null)
                        {
                            return true;
                        }
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Each entry gets one Upsert, or one per schedule entry for type 3. Unknown types are
        /// skipped. The rows are built with only type, keyword and child set, and no transaction is
        /// opened here.
        /// </summary>
        public void SetReadStatu(List<NotificationContent> contentList)
        {
            var dao = new AlreadyReadNotificationDao(_connection);

            foreach (var c in contentList)
            {
                switch (c.NotificationType)
                {
                    //Operation
                    case 1:
                        dao.Upsert(new AlreadyReadNotification() { Keyword = c.ForeignID, NotificationType = "Operation" });
                        break;
                    //Program
                    case 0:
                        dao.Upsert(new AlreadyReadNotification() { ChildId = c.ChildId, Keyword = c.SelectedDate, NotificationType = "Program" });
                        break;
                    //Suitable
                    case 3:
                        {
                            var scheduleDao = new ScheduleDao(_connection);
                            var LGVaccineRecordDao = new LGVaccineRecordDao(_connection);
                            // This applies the same filter as GetReadStatu in a different Where
                            // order. The resulting set is the same, so both methods see the same
                            // schedule entries.
                            var list = scheduleDao.FindAll().Where(x => x.Category == 0 && x.SubCategory == 0 && x.Childs == c.ChildId).Where(x =>
                            {
                                return string.Compare(x.ScheduleDate, DateTime.Today.AddDays(7).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal) <= 0;
                            }).ToList();


                            foreach (var item in list)
                            {


                                var scheduledDate = DateUtil.DateFromYyyyMMddSlashString(item.ScheduleDate);
                                var lgVaccineRecord = LGVaccineRecordDao.FindSuitable(item.Childs, item.ForeignId, scheduledDate);
                                if (lgVaccineRecord != null)
                                {
                                    // The suffix has to be built exactly as in GetReadStatu;
                                    // otherwise the stored keyword will not match when the status
                                    // is checked.
                                    item.ForeignId = item.ForeignId + lgVaccineRecord.Phase + lgVaccineRecord.Step;
                                }





                                dao.Upsert(new AlreadyReadNotification() { ChildId = c.ChildId, Keyword = item.ForeignId, NotificationType = "Suitable" });
                            }

                        }
                        break;
                    //Event
                    case 2:
                        dao.Upsert(new AlreadyReadNotification() { ChildId = c.ChildId, Keyword = c.ForeignID, NotificationType = "Event" });
                        break;
                    //Hospital
                    case 7:
                        dao.Upsert(new AlreadyReadNotification() { ChildId = c.ForeignID, Keyword = c.SelectedDate, NotificationType = "Hospital" });
                        break;
                    //Jiimo
                    case 8:
                        dao.Upsert(new AlreadyReadNotification() { Keyword = c.LinkURL, NotificationType = "Jiimo" });
                        break;
                    //JiimoOnline
                    case 9:
                        dao.Upsert(new AlreadyReadNotification() { ChildId = c.ForeignID, Keyword = c.Status.ToString(), NotificationType = "JiimoOnline" });
                        break;
                }
            }
        }
    }
}
