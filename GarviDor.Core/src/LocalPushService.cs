/*
 * Decides which schedules should produce local notifications and builds their Japanese message
 * text. Schedules are filtered by IsScheduleShouldBeReminded against the user's push switches.
 * Remind times come from subtracting a category's lead time from the schedule time. The message
 * helpers combine a relative-day prefix with a fixed phrase or a count. Vaccine record promotions
 * are read from the local SQLite database, which the constructor opens through the connection
 * factory. Several message builders return null when vaccine local push is turned off.
 */
using GarviDor.Core.Database;
using GarviDor.Core.Enums;
using GarviDor.Core.Models.Dao;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Utils;
using GarviDor.Core.Views;
using MvvmCross.Plugins.Sqlite;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarviDor.Core
{
    public class LocalPushService : ILocalPushService
    {
        private readonly SQLiteConnection _connection;

        public LocalPushService(IMvxSqliteConnectionFactory factory)
        {
            _connection = factory.GetConnection(LocalDatabase.DBFileName, true);
        }

        /// <summary>
        /// Checks run in order and the first failing one returns false. A category whose switch is
        /// off is rejected, MyPlan is always rejected, and a NoSchedule type is rejected whatever
        /// the category. A category not listed here passes when its type is anything but
        /// NoSchedule. For example, an Event with EventSwitch on and AllSchedule type returns true.
        /// </summary>
        public bool IsScheduleShouldBeReminded(Schedule schedule, PushSettingParam settingParam)
        {
            // ワクチン接種スケジュールの場合はワクチンの通知フラグを見ます
            if (schedule.Category == (int)ScheduleCategoryEnum.Vaccine && !settingParam.VaccineSwitch)
            {
                return false;
            }
            // CMSが取得してきた妊娠健診情報に関する通知を処理する
            if (schedule.Category == (int)ScheduleCategoryEnum.MaternityHealthExamination && !settingParam.PregnancyExaminationSwitch)
            {
                return false;
            }
            // CMSで登録した公的制度情報に関する通知を処理する
            if (schedule.Category == (int)ScheduleCategoryEnum.Event && !settingParam.EventSwitch)
            {
                return false;
            }
            // CMSが取得してきた乳幼児健診情報に関する通知を処理する
            if (schedule.Category == (int)ScheduleCategoryEnum.NormalInfantMedicalExamination || schedule.Category == (int)ScheduleCategoryEnum.CMSInfantMedicalExamination)
            {
                if (!settingParam.InfantExaminationSwitch)
                {
                    return false;
                }
            }
            // PRはローカル通知に表示しない
            if (schedule.Category == (int)ScheduleCategoryEnum.MyPlan)
            {
                return false;
            }
            // カレンダー印にのみ表示する
            if (schedule.ScheduleType == (int)ScheduleTypeEnum.NoSchedule)
            {
                return false;
            }
            // 通知が必要
            return true;
        }

        public IEnumerable<LGVaccineRecord> GetVaccinationRecordPromotionNotificationList(PushSettingParam pushSettingParam)
        {
            // Second gate, stored as text in local settings and defaulting to true. The stored
            // value must parse as a boolean, or bool.Parse throws.
            bool isVaccineLocalPushEnabled = bool.Parse(Acr.Settings.Settings.Local.Get<string>("SettingServiceKey_IsVaccineLocalPushEnabled", true.ToString()));
            if (!pushSettingParam.VaccineSwitch || !isVaccineLocalPushEnabled)
            {
                return Enumerable.Empty<LGVaccineRecord>();
            }

            // ワクチンレコード接種可能のリマインドを設置する
            var vaccineRecordDao = new LGVaccineRecordDao(_connection);
            // Asks for records from yesterday onward, with DateTime.MaxValue as an open upper
            // bound.
            var sDate = DateTime.Today.AddDays(-1);
            var eDate = DateTime.MaxValue;
            var vaccineRecords = vaccineRecordDao.FindAllVaccineRecordByDate(sDate, eDate);
            // Keeps uncompleted records that have a scheduled date and collapses them to one per
            // child per scheduled date, taking the first in DAO order. For example, three pending
            // records for one child on the same day give one entry. The chain is deferred and runs
            // when the caller enumerates the result.
            return vaccineRecords.Where(record => !record.CompletionDate.HasValue && record.ScheduledDate.HasValue)
                                    .GroupBy(g => new { g.ScheduledDate, g.ChildId })
                                    .Select(g => g.FirstOrDefault());
        }

        /// <summary>
        /// Moves the schedule time back by the category's lead time and keeps the time of day. For
        /// example, three days before a schedule at 10:00 gives 10:00 three days earlier. The month
        /// case uses AddMonths, which clamps to the end of a shorter month, so the 31st maps to the
        /// 30th or earlier. An unknown category returns DateUtil.NullDate.
        /// </summary>
        public DateTime CalculateRemindTimeByNotificationCategory(DateTime scheduleTime, NotificationCategoryEnum category)
        {
            switch (category)
            {
                case NotificationCategoryEnum.CurrentDayNotification:
                    return scheduleTime.AddDays(0);
                case NotificationCategoryEnum.YestodayNotification:
                    return scheduleTime.AddDays(-1);
                case NotificationCategoryEnum.ThreeDaysBeforeNotification:
                    return scheduleTime.AddDays(-3);
                case NotificationCategoryEnum.WeekBeforeNotification:
                    return scheduleTime.AddDays(-7);
                case NotificationCategoryEnum.MonthBeforeNotification:
                    return scheduleTime.AddMonths(-1);
                default:
                    break;
            }

            return DateUtil.NullDate;
        }

        /// <summary>
        /// The prefix is worded as read on the day the reminder fires, so the one-day-before
        /// category says tomorrow. An unknown category gives an empty prefix.
        /// </summary>
        private string GetRemindNotificationDateString(NotificationCategoryEnum category)
        {
            switch (category)
            {
                case NotificationCategoryEnum.CurrentDayNotification:
                    return "本日、";
                case NotificationCategoryEnum.YestodayNotification:
                    return "明日、";
                case NotificationCategoryEnum.ThreeDaysBeforeNotification:
                    return "3日後に";
                case NotificationCategoryEnum.WeekBeforeNotification:
                    return "1週間後に";
                case NotificationCategoryEnum.MonthBeforeNotification:
                    return "1か月後に";
                default:
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns a fixed message per infant exam age stage; any other value yields an empty
        /// string.
        /// </summary>
        private string GetRemindMedicalExamniationString(InfantMedicalExaminationEnum category)
        {
            switch (category)
            {
                case InfantMedicalExaminationEnum.OneMonth:
                    return "もうすぐお子様が1か月になります。「新生児（1か月）健診」の予定を確認しましょう。";
                case InfantMedicalExaminationEnum.ThreeMonths:
                    return "もうすぐお子様が3か月になります。「3～4か月児健診」の予定を確認しましょう。";
                case InfantMedicalExaminationEnum.SixMonths:
                    return "もうすぐお子様が6か月になります。「6～7か月児健診」の予定を確認しましょう。";
                case InfantMedicalExaminationEnum.NineMonths:
                    return "もうすぐお子様が9か月になります。「9～10か月児健診」の予定を確認しましょう。";
                case InfantMedicalExaminationEnum.TwelveMonths:
                    return "1歳の誕生日おめでとうございます。「12か月児健診」の予定を確認しましょう。";
                case InfantMedicalExaminationEnum.OneYearAndAHalf:
                    return "お子様が1歳6か月になりました。「1歳6か月児健診」の予定を確認しましょう。";
                case InfantMedicalExaminationEnum.TwoYears:
                    return "2歳の誕生日おめでとうございます。「2歳児健診」の予定を確認しましょう。";
                case InfantMedicalExaminationEnum.ThreeYears:
                    return "3歳の誕生日おめでとうございます。「3歳児健診」の予定を確認しましょう。";
                default:
                    break;
            }

            return string.Empty;
        }

        public string GetNotificationMaternityHealthExaminationString(LocalNotificationParam notification)
        {
            return GetRemindNotificationDateString(notification.NotificationCategory) + "妊婦健診があります";
        }

        public string GetNotificationCMSInfantMedicalExaminationString(LocalNotificationParam notification)
        {
            return GetRemindNotificationDateString(notification.NotificationCategory) + "乳幼児健診があります";
        }

        /// <summary>
        /// Infant exam reminders are gated on the vaccine local push flag and return null when it
        /// is off. An integer SubCategory with no matching member does not throw; it falls to the
        /// default case and gives an empty string. An ArgumentException, such as for a value that
        /// is not of an integral type, gives null.
        /// </summary>
        public string GetRemindNormalInfantMedicalExaminationString(LocalNotificationParam notification, bool isVaccineLocalPushEnabled)
        {
            if (!isVaccineLocalPushEnabled) {
                return null;
            }

            try {
                var subCategory = (InfantMedicalExaminationEnum)Enum.ToObject(typeof(InfantMedicalExaminationEnum), notification.SubCategory);
                return GetRemindMedicalExamniationString(subCategory);
            } catch (ArgumentException) {
                return null;
            }
        }

        public string GetRemindEventString(LocalNotificationParam notification)
        {
            if (notification.NotificationCategory == NotificationCategoryEnum.CurrentDayNotification)
            {
                return "本日参加予定のイベントがあります。";
            }
            // Content is placed verbatim before the phrase; a null Content leaves just the phrase.
            return notification.Content + "に参加予定のイベントがあります。";
        }

        /// <summary>
        /// Branches on schedule type. OnlyCurrentDaySchedule and any unlisted type return null when
        /// vaccine local push is off, while AllSchedule is always built. For example, AllSchedule
        /// with the week-before category and count 2 gives 1週間後に接種予定の予防接種が2件あります。
        /// </summary>
        public string GetRemindVaccineString(LocalNotificationParam notification, bool isVaccineLocalPushEnabled)
        {
            // ワクチン予約可能な通知
            if (notification.ScheduleType == (int)ScheduleTypeEnum.OnlyCurrentDaySchedule)
            {
                if (!isVaccineLocalPushEnabled)
                {
                    return null;
                }
                return string.Format("本日から{0}件の予防接種が受けられるようになります。", notification.NotificationCount);
            }
            // 接種予定の通知
            else if (notification.ScheduleType == (int)ScheduleTypeEnum.AllSchedule)
            {
                return string.Format("{0}接種予定の予防接種が{1}件あります。", GetRemindNotificationDateString(notification.NotificationCategory), notification.NotificationCount);
            }

            if (!isVaccineLocalPushEnabled)
            {
                return null;
            }

            return "本日、接種予定の予防接種があります。また、本日から接種できる予防接種があります。";
        }
    }
}
