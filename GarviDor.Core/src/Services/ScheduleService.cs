/*
 * Builds the data behind the schedule calendar and notification screens from the local SQLite
 * database: per-date schedule lookups and memo saving, a grouped daily view, an in-app
 * notification list with unread counting, and the list of local push notifications to schedule.
 * Each method creates its DAO and logic objects per call over the one connection opened in the
 * constructor, so nothing is cached between calls. GetNotificationParamList passes each enabled
 * reminder option through GenerateNotification into a dictionary keyed by remind time and
 * category. It then appends child-milestone and vaccination-record prompts and sorts everything by
 * notification time. GetNotReadCount rebuilds the full list through GetNotificationList on every
 * call.
 */
using GarviDor.Core.Database;
using GarviDor.Core.Models.Dao;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Models.Logic;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Core.Views;
using MvvmCross.Plugins.Sqlite;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using GarviDor.Core.Enums;
using Acr.Settings;

namespace GarviDor.Core.Services
{
    /// <summary>
    /// 子供スケジュールサービス
    /// </summary>
    public class ScheduleService : IScheduleService
    {
        /// <summary>
        /// Single SQLite connection obtained once in the constructor and handed to every DAO and
        /// logic object this class creates; it is protected, so derived classes can query through
        /// it as well.
        /// </summary>
        protected readonly SQLiteConnection _connection;
        /// <summary>
        /// Optional collaborator that decides which schedules get reminders, computes remind times
        /// and builds reminder texts. It defaults to null, yet GetNotificationParamList,
        /// GenerateNotification and SetVaccinationPromotionNotification call into it directly, so
        /// those methods need an instance built with it.
        /// </summary>
        private readonly ILocalPushService _localPushService;

        /// <summary>
        /// Gets the connection from the MvvmCross factory for the local database file and stores
        /// the optional push service; nothing else is initialised, so a new instance holds no
        /// loaded data.
        /// </summary>
        public ScheduleService(IMvxSqliteConnectionFactory factory, ILocalPushService localPushService = null)
        {
            _connection = factory.GetConnection(LocalDatabase.DBFileName, true);
            _localPushService = localPushService;
        }

        /// <summary>
        /// 乳幼児健診の日付取得
        /// </summary>
        /// <param name="currentDate">カレントの日付</param>
        /// <param name="index">カレントの日付からの前後情報</param>
        /// <returns></returns>
        public string GetLGScheduleDay(DateTime currentDate, int index)
        {
            // Returns a yyyy/MM/dd date relative to currentDate. Index 0 is currentDate itself, a
            // negative index steps back through the dates FindPrevLGScheduleDay returns, and a
            // positive one steps forward through FindNextLGScheduleDay. Null means the DAO
            // returned null or fewer entries than the requested step.
            ScheduleDao scheduleDao = new ScheduleDao(_connection);
            // Zero needs no query, so the formatted currentDate comes back even when no schedule
            // exists on that day.
            if (index == 0)
            {
                return currentDate.ToString("yyyy/MM/dd");
            }
            else if (index < 0)
            {
                // The size of index picks the entry: index -1 reads position 0 and index -3 reads
                // position 2, but only after checking that the list holds at least three entries.
                List<Schedule> scheduleList = scheduleDao.FindPrevLGScheduleDay(currentDate.ToString("yyyy/MM/dd"));
                if (scheduleList == null || scheduleList.Count < Math.Abs(index))
                    return null;
                return scheduleList[Math.Abs(index) - 1].ScheduleDate;
            }
            else
            {
                // Same rule going forward: index 2 needs at least two entries and returns the
                // ScheduleDate at position 1.
                List<Schedule> scheduleList = scheduleDao.FindNextLGScheduleDay(currentDate.ToString("yyyy/MM/dd"));
                if (scheduleList == null || scheduleList.Count < index)
                    return null;
                return scheduleList[index - 1].ScheduleDate;
            }
        }

        /// <summary>
        /// メモ        
        /// </summary>
        /// <param name="scheduleId">スケジュールid</param>
        /// <param name="memo">メモ</param>
        /// <returns></returns>
        public void SaveMemo(string scheduleId, string memo, string scheduleDate)
        {
            // Keeps a single memo schedule per date. An existing memo found for scheduleDate
            // overrides the scheduleId the caller passed. An empty or null memo deletes that id.
            // Any other text is written through Upsert with category Memo and type NoSchedule.
            ScheduleDao scheduleDao = new ScheduleDao(_connection);
            // Loads every schedule and filters in memory for a Memo row whose date text equals
            // scheduleDate exactly, so the caller must pass the same yyyy/MM/dd text the rows were
            // saved with.
            Schedule existMemo = scheduleDao.FindAll()
                .Where(o => o.Category == (int)ScheduleCategoryEnum.Memo && o.ScheduleDate == scheduleDate).FirstOrDefault();
            // Only a positive id is taken over; with no match, the caller's scheduleId stays in
            // use, and it may be null.
            if (existMemo != null && existMemo.ScheduleId > 0)
                scheduleId = existMemo.ScheduleId.ToString();
            // Clearing the text removes the row instead of storing an empty memo. With a null
            // scheduleId and no existing memo, Convert.ToInt32 on a null string yields 0, so
            // DeleteById is called with 0.
            if (string.IsNullOrEmpty(memo))
            {
                scheduleDao.DeleteById(Convert.ToInt32(scheduleId));
                return;
            }
            // ScheduleDatetime is built by stripping the slashes and appending a fixed 0800, so a
            // yyyy/MM/dd date becomes the 12-digit yyyyMMdd0800 text that the reminder code
            // compares as strings. A null scheduleId becomes id 0.
            Schedule schedule = new Schedule
            {
                ScheduleId = scheduleId == null ? 0 : Convert.ToInt32(scheduleId),
                ScheduleDate = scheduleDate,
                ScheduleDatetime = scheduleDate.Replace("/", "") + "0800",
                Category = (int)ScheduleCategoryEnum.Memo,
                ScheduleType = (int)ScheduleTypeEnum.NoSchedule,
                Memo = memo,
            };
            // The row goes to Upsert with the id resolved above, which is the existing memo's id
            // whenever one was found for the date.
            scheduleDao.Upsert(schedule);
        }

        /// <summary>
        /// スケジュールリストを取得
        /// </summary>
        /// <returns></returns>
        public List<string> FindLGScheduleDateList()
        {
            // Straight pass-through to the DAO; no filtering or ordering happens here.
            ScheduleDao scheduleDao = new ScheduleDao(_connection);
            return scheduleDao.FindAllLGScheduleDates();
        }

        /// <summary>
        /// 指定された日にの乳幼児健診スケジュールリストを取得
        /// </summary>
        /// <param name="date">日にの</param>
        /// <returns></returns>
        public List<Schedule> FindLGSchedulesByDate(string date)
        {
            // Pass-through; date is the yyyy/MM/dd text, the same form GetLGDailyScheduleGroup
            // passes to this DAO call.
            ScheduleDao scheduleDao = new ScheduleDao(_connection);
            return scheduleDao.FindLGSchedulesByDate(date);
        }

        /// <summary>
        /// 進捗確認プロモーションのリマインドの値を取得
        /// </summary>
        /// <param name="pushSettingParam"></param>
        /// <returns></returns>
        private List<LocalNotificationParam> SetVaccinationPromotionNotification(PushSettingParam pushSettingParam)
        {
            // Builds one VcPromotion notification for each record the push service returns, asking
            // whether the child's vaccination was received. Each fires the day after the record's
            // ScheduledDate at the user's push time. A record without a ScheduledDate gets empty
            // NotificateDatetime and OccursDatetime strings, because string.Format renders a null
            // argument as empty text.
            ChildDao childDao = new ChildDao(_connection);
            List<LocalNotificationParam> NotificationList = new List<LocalNotificationParam>();
            // PushTime is read from character 8 onward, so a 12-character yyyyMMddHHmm value
            // yields its HHmm tail. A null or empty PushTime falls back to 0000, which is
            // midnight.
            string pushHourMinute = string.IsNullOrEmpty(pushSettingParam.PushTime) ? "0000" : pushSettingParam.PushTime.Substring(8);
            // Only the hour and minute of this value are used below. It is today's date joined to
            // the push time and parsed back, so push time 0930 gives today at 09:30.
            DateTime now = DateTime.ParseExact(string.Format("{0:yyyyMMdd}", DateTime.Today) + pushHourMinute, "yyyyMMddHHmm", null);
            // The push service decides which vaccine records qualify, based on the push settings;
            // this method only turns them into notifications.
            IEnumerable<LGVaccineRecord> programVaccines = _localPushService.GetVaccinationRecordPromotionNotificationList(pushSettingParam);
            foreach (LGVaccineRecord item in programVaccines)
            {
                //get child who have this vaccine
                Child child = childDao.FindById(item.ChildId);
                // Worked example: a ScheduledDate at midnight with push time 0930 gives the next
                // day at 09:30. A ScheduledDate that carries its own time keeps that time and has
                // the push hour and minute added on top.
                DateTime? firstNotifyDate = item.ScheduledDate == null ? (DateTime?)null : item.ScheduledDate.Value.AddDays(1).AddHours(now.Hour).AddMinutes(now.Minute);
                // The child is expected to exist for every record, since its ChildId and Name are
                // read directly. NotificationCount is 1 because promotion entries are never
                // merged.
                LocalNotificationParam data = new LocalNotificationParam
                {
                    NotificateDatetime = string.Format("{0:yyyyMMddHHmm}", firstNotifyDate),
                    OccursDatetime = string.Format("{0:yyyyMMddHHmm}", item.ScheduledDate),
                    NotificationCategory = NotificationCategoryEnum.Undefine,
                    NotificationCount = 1,
                    Category = (int)LocalNotificationCategoryEnum.VcPromotion,
                    ChildId = child.ChildId,
                    Content = child.Name + "の予防接種は受けられましたか？接種履歴を登録して、次回のスケジュールを確認しましょう！",
                    ScheduleType = (int)ScheduleTypeEnum.NoSchedule,
                    IsVaccinationRecordPromotion = true,
                };
                NotificationList.Add(data);
            }
            return NotificationList;
        }

        /// <summary>
        /// スケジュール通知パラメータリストを取得
        /// </summary>
        /// <param name="pushSettingParam">プッシュパラメータ</param>
        /// <returns></returns>
        public List<LocalNotificationParam> GetNotificationParamList(PushSettingParam pushSettingParam)
        {
            // Produces the full, time-ordered list of local notifications. It starts with schedule
            // reminders from today on, merged per remind time and category by GenerateNotification
            // and then given texts by the push service. Child-milestone reminders and
            // vaccination-record prompts follow. From the schedule part, only reminders whose
            // remind time is after the current minute survive.
            List<LocalNotificationParam> result = new List<LocalNotificationParam>();
            // Maps the remind time (yyyyMMddHHmm text, or empty) to a dictionary from schedule
            // Category to the merged entries for that moment; GenerateNotification is the only
            // method that writes to it.
            Dictionary<string, Dictionary<int, List<LocalNotificationParam>>> dataDic = new Dictionary<string, Dictionary<int, List<LocalNotificationParam>>>();
            string pushHourMinute = string.IsNullOrEmpty(pushSettingParam.PushTime) ? "0000" : pushSettingParam.PushTime.Substring(8);
            //スケジュールリストを取得
            ScheduleDao scheduleDao = new ScheduleDao(_connection);
            // A null result from the DAO counts as no schedules, so the loop below does nothing.
            List<Schedule> scheduleList = scheduleDao.FindAllSchedules() ?? new List<Schedule>();
            // now holds the current minute and filters remind times. today is midnight of the
            // current day, yyyyMMdd0000, and filters schedule times. A schedule from earlier today
            // therefore still qualifies, while its reminders may already lie in the past.
            string now = string.Format("{0:yyyyMMddHHmm}", DateTime.Now);
            string today = string.Format("{0:yyyyMMddHHmm}", DateTime.Today);
            //「予防接種進捗確認リマインドトグル」を取得
            bool vacineRecordSwitch = bool.Parse(Acr.Settings.Settings.Local.Get<string>("SettingServiceKey_IsVaccineLocalPushEnabled", true.ToString()));

            //リマインドを実施するスケジュールを抽出
            foreach (Schedule scheduleItem in scheduleList)
            {
                //対象スケジュールのチェック
                if (scheduleItem.ScheduleDatetime.CompareTo(today) >= 0
                    && _localPushService.IsScheduleShouldBeReminded(scheduleItem, pushSettingParam)
                    )
                {
                    // ScheduleType 0 schedules only ever get a same-day reminder and ignore the
                    // option switches. Every other type gets one entry per enabled switch below,
                    // so with all five switches on, that schedule gets five GenerateNotification
                    // calls.
                    if (scheduleItem.ScheduleType == 0)
                    {
                        // A vaccination schedule whose Reservation is exactly "時期日" gets no
                        // reminder when the same child already has a Category 0, SubCategory 1
                        // entry dated from today up to seven days from today.
                        if (scheduleItem.Reservation.Equals("時期日"))
                        {
                            //７日後の時期日予定を取得
                            string dateLimit = DateTime.Today.AddDays(7).ToString("yyyy/MM/dd");
                            // Both bounds are yyyy/MM/dd strings compared ordinally, which matches
                            // date order because every part is zero-padded and fixed width. The
                            // window includes both today and the seventh day.
                            string dateFrom = DateTime.Today.ToString("yyyy/MM/dd");
                            if (scheduleList.Where(x => scheduleItem.Childs.Equals(x.Childs) && x.Category.Equals(0) && x.SubCategory.Equals(1) && string.Compare(x.ScheduleDate, dateFrom, StringComparison.Ordinal) >= 0 && string.Compare(x.ScheduleDate, dateLimit, StringComparison.Ordinal) <= 0)?.ToList().Count > 0)
                            {
                                // Skips this schedule entirely, so no same-day reminder is made
                                // for it.
                                continue;
                            }
                        }
                        //リマインドオプションの値を変更
                        this.GenerateNotification(dataDic, scheduleItem, NotificationCategoryEnum.CurrentDayNotification, pushHourMinute);
                    }
                    //イベント/乳幼児健診の場合
                    else
                    {
                        //通知スイッチがtrueの場合
                        if (pushSettingParam.CurrentDaySwitch)
                        {
                            // Each enabled option calls GenerateNotification with its own
                            // category, and the push service turns that category into a remind
                            // time, so one schedule can land under several dictionary keys.
                            this.GenerateNotification(dataDic, scheduleItem, NotificationCategoryEnum.CurrentDayNotification, pushHourMinute);
                        }
                        //「１日前」スイッチがtrueの場合
                        if (pushSettingParam.YestodaySwitch)
                        {
                            this.GenerateNotification(dataDic, scheduleItem, NotificationCategoryEnum.YestodayNotification, pushHourMinute);
                        }
                        //「３日前」スイッチがtrueの場合
                        if (pushSettingParam.ThreeDaysBeforeSwitch)
                        {
                            this.GenerateNotification(dataDic, scheduleItem, NotificationCategoryEnum.ThreeDaysBeforeNotification, pushHourMinute);
                        }
                        //「１週間前」スイッチがtrueの場合
                        if (pushSettingParam.WeekBeforeSwitch)
                        {
                            this.GenerateNotification(dataDic, scheduleItem, NotificationCategoryEnum.WeekBeforeNotification, pushHourMinute);
                        }
                        //「１ヶ月前」スイッチがtrueの場合
                        if (pushSettingParam.MonthBeforeSwitch)
                        {
                            this.GenerateNotification(dataDic, scheduleItem, NotificationCategoryEnum.MonthBeforeNotification, pushHourMinute);
                        }
                    }
                }
            }
            // 値を形成
            foreach (KeyValuePair<string, Dictionary<int, List<LocalNotificationParam>>> objDic in dataDic.OrderBy(objDic => objDic.Key))
            {
                // Keys are compared as text with the current minute, and only keys strictly after
                // it pass. Equal-width digit strings order like times. The empty key used for an
                // uncomputable remind time is always smaller, so those entries are dropped here.
                // Walking the keys in order keeps entries ordered by remind time.
                if (objDic.Key.CompareTo(now) > 0)
                {
                    foreach (var item in objDic.Value)
                    {
                        // Guard only; GenerateNotification never stores a null list.
                        if (item.Value == null)
                        {
                            continue;
                        }
                        foreach (var localNotificationParam in item.Value)
                        {
                            //予防接種の場合
                            if (localNotificationParam.Category == (int)LocalNotificationCategoryEnum.VcVaccination)
                            {
                                // The service receives the entry and vacineRecordSwitch and may
                                // return null; a null skips the entry, so it never reaches the
                                // result.
                                string content = this._localPushService.GetRemindVaccineString(localNotificationParam, vacineRecordSwitch);
                                if (content == null)
                                {
                                    continue;
                                }
                                localNotificationParam.Content = content;
                            }
                            //イベントの場合
                            if (localNotificationParam.Category == (int)LocalNotificationCategoryEnum.VcEvent)
                            {
                                // Event, CMS infant-exam and maternity texts are assigned as
                                // returned, with no null test, so those entries are always added.
                                // Categories matched by none of these checks keep the ScheduleDate
                                // text that GenerateNotification put into Content.
                                localNotificationParam.Content = _localPushService.GetRemindEventString(localNotificationParam);
                            }
                            //乳幼児健診の場合
                            if (localNotificationParam.Category == (int)LocalNotificationCategoryEnum.VcInfantMedicalExamination)
                            {
                                // Same null rule as for vaccinations: a null text from the service
                                // drops this infant-exam entry.
                                string content = this._localPushService.GetRemindNormalInfantMedicalExaminationString(localNotificationParam, vacineRecordSwitch);
                                if (content == null)
                                {
                                    continue;
                                }
                                localNotificationParam.Content = content;
                            }
                            //乳幼児健診（CMS）の場合
                            if (localNotificationParam.Category == (int)LocalNotificationCategoryEnum.VcCMSInfantMedicalExamination)
                            {
                                localNotificationParam.Content = _localPushService.GetNotificationCMSInfantMedicalExaminationString(localNotificationParam);
                            }
                            //妊婦健診の場合
                            if (localNotificationParam.Category == (int)LocalNotificationCategoryEnum.VcMaternityHealthExamination)
                            {
                                localNotificationParam.Content = _localPushService.GetNotificationMaternityHealthExaminationString(localNotificationParam);
                            }
                            // These entries take their Category from Schedule.Category but are
                            // compared against LocalNotificationCategoryEnum above, so both
                            // numberings must agree for the content to be filled.
                            result.Add(localNotificationParam);
                        }
                    }
                }
            }
            #region 子供情報変更によるローカル通知
            // Birthday and due-date milestone reminders are appended after the schedule reminders.
            // GetChildNotificationParamList already limits them to future times, and derived
            // classes may override it.
            List<LocalNotificationParam> childAlermList = GetChildNotificationParamList(pushSettingParam);
            if (childAlermList.Any())
            {
                result.AddRange(childAlermList);
            }
            #endregion

            #region 予防接種進捗確認によるローカル通知
            //最後に「予防接種進捗確認リマインド」の値を取得
            var prompotionResult = SetVaccinationPromotionNotification(pushSettingParam);
            // Promotion entries are added last before the final sort, which orders the whole list
            // by NotificateDatetime text. A promotion with an empty NotificateDatetime therefore
            // sorts to the front.
            if (prompotionResult.Any())
            {
                result.AddRange(prompotionResult);
            }
            #endregion

            //ローカル通知形成の値を返す
            return result.OrderBy(x => x.NotificateDatetime).ToList();
        }

        /// <summary>
        /// リマインドオプションの値を取得
        /// </summary>
        /// <param name="dataDic"></param>
        /// <param name="scheduleItem"></param>
        /// <param name="notificationCategory"></param>
        /// <param name="pushHourMinute"></param>
        private void GenerateNotification(Dictionary<string, Dictionary<int, List<LocalNotificationParam>>> dataDic, Schedule scheduleItem, NotificationCategoryEnum notificationCategory, string pushHourMinute)
        {
            //本日の通知日
            DateTime occursDatetime = DateTime.ParseExact(scheduleItem.ScheduleDate + pushHourMinute, "yyyy/MM/ddHHmm", null);
            // Adds or merges one reminder for scheduleItem into dataDic. The schedule's yyyy/MM/dd
            // date plus the push time is parsed into occursDatetime, which throws if ScheduleDate
            // has another form. The push service then shifts it according to notificationCategory.
            // The entry is filed under that remind time and the schedule's Category, merged into
            // any matching entry already there.
            DateTime dateTimeToShow = _localPushService.CalculateRemindTimeByNotificationCategory(occursDatetime, notificationCategory);

            // When the service returns DateUtil.NullDate, both strings become empty. The entry is
            // then filed under the empty key, which GetNotificationParamList later discards as not
            // after now.
            string occursTime = (dateTimeToShow == DateUtil.NullDate) ? String.Empty : String.Format("{0:yyyyMMddHHmm}", occursDatetime);
            string remindTime = (dateTimeToShow == DateUtil.NullDate) ? String.Empty : String.Format("{0:yyyyMMddHHmm}", dateTimeToShow);

            // There are three paths. A new remind time creates both dictionary levels. A known
            // time with a new Category adds a one-item list. A known time and Category first try
            // to merge into an existing entry.
            if (dataDic.ContainsKey(remindTime))
            {
                //既存のプロパーティを取得
                Dictionary<int, List<LocalNotificationParam>> categoryDic = dataDic[remindTime];

                if (categoryDic.ContainsKey(scheduleItem.Category))
                {
                    List<LocalNotificationParam> notificationList = categoryDic[scheduleItem.Category];

                    //既存のローカル通知パラメータリストから同じ種類データを検索
                    bool existRawA = false;
                    foreach (LocalNotificationParam localNotificationParam in notificationList)
                    {
                        // Vaccination entries merge on notification category alone: two vaccine
                        // schedules with the same remind time and option become one entry with
                        // NotificationCount 2.
                        if (localNotificationParam.Category == (int)LocalNotificationCategoryEnum.VcVaccination && localNotificationParam.NotificationCategory == notificationCategory)
                        {
                            localNotificationParam.NotificationCount++;
                            // When merged schedules differ in ScheduleType, the entry is set to
                            // ScheduleType 2 instead of keeping either type. Once set, it stays 2,
                            // because any later differing type sets 2 again.
                            if (localNotificationParam.ScheduleType != scheduleItem.ScheduleType)
                            {
                                //種類情報を変更
                                localNotificationParam.ScheduleType = 2;
                            }
                            existRawA = true;
                            break;
                        }
                        else if (localNotificationParam.Category != (int)LocalNotificationCategoryEnum.VcVaccination && localNotificationParam.NotificationCategory == notificationCategory && localNotificationParam.SubCategory == scheduleItem.SubCategory)
                        {
                            // Other categories must also match on SubCategory, so two entries that
                            // differ only in SubCategory stay separate even at the same remind
                            // time and option.
                            localNotificationParam.NotificationCount++;
                            existRawA = true;
                            break;
                        }
                    }

                    // No matching entry under this time and Category, so a new one is appended.
                    // Content holds the schedule date until GetNotificationParamList replaces it
                    // for the categories it handles.
                    if (!existRawA)
                    {
                        // ===新たに、作成し、データを追加====
                        //値を作成
                        LocalNotificationParam data = new LocalNotificationParam
                        {
                            NotificateDatetime = remindTime,
                            OccursDatetime = occursTime,
                            NotificationCategory = notificationCategory,
                            NotificationCount = 1,
                            Category = scheduleItem.Category,
                            SubCategory = scheduleItem.SubCategory,
                            Content = scheduleItem.ScheduleDate,
                            ScheduleType = scheduleItem.ScheduleType
                        };
                        notificationList.Add(data);
                    }
                }
                else
                {
                    //値を作成
                    LocalNotificationParam data = new LocalNotificationParam
                    {
                        NotificateDatetime = remindTime,
                        OccursDatetime = occursTime,
                        NotificationCategory = notificationCategory,
                        NotificationCount = 1,
                        Category = scheduleItem.Category,
                        SubCategory = scheduleItem.SubCategory,
                        Content = scheduleItem.ScheduleDate,
                        ScheduleType = scheduleItem.ScheduleType
                    };

                    // First entry for this Category at a remind time that already exists.
                    categoryDic.Add(scheduleItem.Category, new List<LocalNotificationParam> { data });
                }
            }
            else
            {
                //値を作成
                LocalNotificationParam data = new LocalNotificationParam
                {
                    NotificateDatetime = remindTime,
                    OccursDatetime = occursTime,
                    NotificationCategory = notificationCategory,
                    NotificationCount = 1,
                    Category = scheduleItem.Category,
                    SubCategory = scheduleItem.SubCategory,
                    Content = scheduleItem.ScheduleDate,
                    ScheduleType = scheduleItem.ScheduleType
                };
                var item = new Dictionary<int, List<LocalNotificationParam>> { { scheduleItem.Category, new List<LocalNotificationParam> { data } } };

                // First entry at this remind time, holding a single Category with a one-item list.
                dataDic.Add(remindTime, item);
            }
        }

        /// <summary>
        /// 子供情報リマインド設定
        /// </summary>
        /// <param name="pushSettingParam">プッシュパラメータ</param>
        /// <returns></returns>
        protected virtual List<LocalNotificationParam> GetChildNotificationParamList(PushSettingParam pushSettingParam)
        {
            // Builds reminders tied to a child's birthday or a fetus's expected birthday, not to
            // stored schedules. Each reminder time is a date offset from that birthday plus the
            // push time. A reminder is kept only when its time is after the current minute.
            List<LocalNotificationParam> result = new List<LocalNotificationParam>();
            string pushHourMinute = string.IsNullOrEmpty(pushSettingParam.PushTime) ? "0000" : pushSettingParam.PushTime.Substring(8);

            //今日の日を取得
            string today = DateTime.Now.ToString("yyyyMMddHHmm");
            //子供情報リストを取得
            var childDao = new ChildDao(_connection);
            // today here is the current minute, not midnight as in GetNotificationParamList, so a
            // reminder set for earlier today is already excluded.
            var childList = childDao.FindBabys();

            //生後1000日ローカル通知
            var eightMonthNotificationParamList = new List<LocalNotificationParam>();
            foreach (var child in childList)
            {
                // The date the helper derives from Birthday and 1000 days is joined to the HHmm
                // push time. ChildId stays null, so the entry is not tied to any one child. This
                // reminder applies to every child FindBabys returns.
                string remindDateTimeEightMonth = DateUtil.getDateFromBirthdayWithDays(child.Birthday, 1000) + pushHourMinute;

                // A string comparison against the yyyyMMddHHmm form of now; a reminder exactly at
                // the current minute is not kept.
                if (remindDateTimeEightMonth.CompareTo(today) > 0)
                {
                    eightMonthNotificationParamList.Add(new LocalNotificationParam
                    {
                        NotificateDatetime = remindDateTimeEightMonth,
                        OccursDatetime = remindDateTimeEightMonth,
                        Category = (int)LocalNotificationCategoryEnum.VcPromotion,
                        ChildId = null,
                        Content = "生まれてから1000日です！記念に今日の思い出を残しておいては？",
                    });
                }
            }
            if (eightMonthNotificationParamList.Count > 0)
            {
                // Grouping by NotificateDatetime keeps only the first entry for each time, so two
                // children born on the same day, such as twins, produce one 1000-day reminder.
                result.AddRange(eightMonthNotificationParamList.GroupBy(i => i.NotificateDatetime).Select(t => t.FirstOrDefault()).ToList());
            }

            //対象地域がマイページ設定を行う
            if (SettingsManager.Settings.ShowMyPlan && "12204".Equals(Settings.Local.Get<string>("LGCode", null)))
            {
                //乳幼児健診ローカル通知
                var threeWeekNotificationParamList = new List<LocalNotificationParam>();
                // This block needs the ShowMyPlan setting and a stored LGCode equal to the fixed
                // text 12204. If either is missing, only the 1000-day reminders are returned.
                var sevenWeekNotificationParamList = new List<LocalNotificationParam>();
                var pregnancyNotificationParamList = new List<LocalNotificationParam>();
                foreach (var child in childList)
                {
                    // Set 21 days after birth; the entry carries the child's id and the
                    // VcChildCreation category.
                    string remindDateTimeThreeWeek = DateUtil.getDateFromBirthdayWithDays(child.Birthday, 21) + pushHourMinute;
                    if (remindDateTimeThreeWeek.CompareTo(today) > 0)
                    {
                        threeWeekNotificationParamList.Add(new LocalNotificationParam
                        {
                            NotificateDatetime = remindDateTimeThreeWeek,
                            OccursDatetime = remindDateTimeThreeWeek,
                            Category = (int)LocalNotificationCategoryEnum.VcChildCreation,
                            ChildId = child.ChildId,
                            Content = "こんにちは赤ちゃん訪問を行います",
                        });
                    }

                    // Set 49 days after birth, built the same way as the 21-day reminder.
                    string remindDateTimeSevenWeek = DateUtil.getDateFromBirthdayWithDays(child.Birthday, 49) + pushHourMinute;
                    if (remindDateTimeSevenWeek.CompareTo(today) > 0)
                    {
                        sevenWeekNotificationParamList.Add(new LocalNotificationParam
                        {
                            NotificateDatetime = remindDateTimeSevenWeek,
                            OccursDatetime = remindDateTimeSevenWeek,
                            Category = (int)LocalNotificationCategoryEnum.VcChildCreation,
                            ChildId = child.ChildId,
                            Content = "休日・夜間の診療窓口を確認しましょう",
                        });
                    }
                }
                //妊娠ローカル通知
                Child childFetus = childDao.FindFetus();
                // Pregnancy reminders are built only when FindFetus returns a fetus, and only for
                // that one.
                if (childFetus != null)
                {
                    // Pregnancy reminders count backwards from ExpectedBirthday by 203, 189, 168,
                    // 154, 112, 98, 49 and 28 days. Each has its own text, and each is added only
                    // if still in the future. The 189-day and 112-day reminders share the same
                    // text.
                    string remindDateTimeOutOfStageTime = DateUtil.getDateFromBirthdayWithDays(childFetus.ExpectedBirthday, -203) + pushHourMinute;
                    if (remindDateTimeOutOfStageTime.CompareTo(today) > 0)
                    {
                        pregnancyNotificationParamList.Add(new LocalNotificationParam
                        {
                            NotificateDatetime = remindDateTimeOutOfStageTime,
                            OccursDatetime = remindDateTimeOutOfStageTime,
                            Category = (int)LocalNotificationCategoryEnum.VcChildCreation,
                            ChildId = childFetus.ChildId,
                            Content = "里帰り出産される方は早めの手続きを",
                        });
                    }
                    remindDateTimeOutOfStageTime = DateUtil.getDateFromBirthdayWithDays(childFetus.ExpectedBirthday, -189) + pushHourMinute;
                    if (remindDateTimeOutOfStageTime.CompareTo(today) > 0)
                    {
                        pregnancyNotificationParamList.Add(new LocalNotificationParam
                        {
                            NotificateDatetime = remindDateTimeOutOfStageTime,
                            OccursDatetime = remindDateTimeOutOfStageTime,
                            Category = (int)LocalNotificationCategoryEnum.VcChildCreation,
                            ChildId = childFetus.ChildId,
                            Content = "妊娠・出産に関する相談は専門窓口へ",
                        });
                    }
                    remindDateTimeOutOfStageTime = DateUtil.getDateFromBirthdayWithDays(childFetus.ExpectedBirthday, -168) + pushHourMinute;
                    if (remindDateTimeOutOfStageTime.CompareTo(today) > 0)
                    {
                        pregnancyNotificationParamList.Add(new LocalNotificationParam
                        {
                            NotificateDatetime = remindDateTimeOutOfStageTime,
                            OccursDatetime = remindDateTimeOutOfStageTime,
                            Category = (int)LocalNotificationCategoryEnum.VcChildCreation,
                            ChildId = childFetus.ChildId,
                            Content = "働く妊産婦さん向けの制度があります",
                        });
                    }
                    remindDateTimeOutOfStageTime = DateUtil.getDateFromBirthdayWithDays(childFetus.ExpectedBirthday, -154) + pushHourMinute;
                    if (remindDateTimeOutOfStageTime.CompareTo(today) > 0)
                    {
                        pregnancyNotificationParamList.Add(new LocalNotificationParam
                        {
                            NotificateDatetime = remindDateTimeOutOfStageTime,
                            OccursDatetime = remindDateTimeOutOfStageTime,
                            Category = (int)LocalNotificationCategoryEnum.VcChildCreation,
                            ChildId = childFetus.ChildId,
                            Content = "マタニティ教室に参加しましょう",
                        });
                    }
                    remindDateTimeOutOfStageTime = DateUtil.getDateFromBirthdayWithDays(childFetus.ExpectedBirthday, -112) + pushHourMinute;
                    if (remindDateTimeOutOfStageTime.CompareTo(today) > 0)
                    {
                        pregnancyNotificationParamList.Add(new LocalNotificationParam
                        {
                            NotificateDatetime = remindDateTimeOutOfStageTime,
                            OccursDatetime = remindDateTimeOutOfStageTime,
                            Category = (int)LocalNotificationCategoryEnum.VcChildCreation,
                            ChildId = childFetus.ChildId,
                            Content = "妊娠・出産に関する相談は専門窓口へ"
                        });
                    }
                    remindDateTimeOutOfStageTime = DateUtil.getDateFromBirthdayWithDays(childFetus.ExpectedBirthday, -98) + pushHourMinute;
                    if (remindDateTimeOutOfStageTime.CompareTo(today) > 0)
                    {
                        pregnancyNotificationParamList.Add(new LocalNotificationParam
                        {
                            NotificateDatetime = remindDateTimeOutOfStageTime,
                            OccursDatetime = remindDateTimeOutOfStageTime,
                            Category = (int)LocalNotificationCategoryEnum.VcChildCreation,
                            ChildId = childFetus.ChildId,
                            Content = "出産入院に向けた準備を進めましょう",
                        });
                    }
                    remindDateTimeOutOfStageTime = DateUtil.getDateFromBirthdayWithDays(childFetus.ExpectedBirthday, -49) + pushHourMinute;
                    if (remindDateTimeOutOfStageTime.CompareTo(today) > 0)
                    {
                        pregnancyNotificationParamList.Add(new LocalNotificationParam
                        {
                            NotificateDatetime = remindDateTimeOutOfStageTime,
                            OccursDatetime = remindDateTimeOutOfStageTime,
                            Category = (int)LocalNotificationCategoryEnum.VcChildCreation,
                            ChildId = childFetus.ChildId,
                            Content = "産後すぐの赤ちゃんに必要な検査です",
                        });
                    }
                    remindDateTimeOutOfStageTime = DateUtil.getDateFromBirthdayWithDays(childFetus.ExpectedBirthday, -28) + pushHourMinute;
                    if (remindDateTimeOutOfStageTime.CompareTo(today) > 0)
                    {
                        pregnancyNotificationParamList.Add(new LocalNotificationParam
                        {
                            NotificateDatetime = remindDateTimeOutOfStageTime,
                            OccursDatetime = remindDateTimeOutOfStageTime,
                            Category = (int)LocalNotificationCategoryEnum.VcChildCreation,
                            ChildId = childFetus.ChildId,
                            Content = "出産後必要な届出をしましょう",
                        });
                    }
                }

                // The result order is 1000-day, 49-day, 21-day, then pregnancy entries; the caller
                // re-sorts by time. The two child lists are deduplicated by time in the same way
                // as the 1000-day list.
                if (sevenWeekNotificationParamList.Count > 0)
                {
                    result.AddRange(sevenWeekNotificationParamList.GroupBy(i => i.NotificateDatetime).Select(t => t.FirstOrDefault()).ToList());
                }
                if (threeWeekNotificationParamList.Count > 0)
                {
                    result.AddRange(threeWeekNotificationParamList.GroupBy(i => i.NotificateDatetime).Select(t => t.FirstOrDefault()).ToList());
                }
                if (pregnancyNotificationParamList.Count > 0)
                {
                    // All pregnancy entries come from one fetus with distinct offsets, so their
                    // times never coincide and no grouping is needed.
                    result.AddRange(pregnancyNotificationParamList);
                }
            }

            // Empty when no reminder lies in the future; GetNotificationParamList checks this with
            // Any before appending.
            return result;
        }

        /// <summary>
        /// 指定日のスケジュールグループリストを取得
        /// </summary>
        /// <returns>スケジュールグループリスト</returns>
        public List<LGDailyScheduleGroup> GetLGDailyScheduleGroup(DateTime date)
        {
            // Builds the grouped daily view for one date. It holds a vaccination group with
            // scheduled and completed sections, then infant-exam, maternity-exam and event groups
            // when present, and always a memo group last. Each group is a list of typed
            // LGDailyScheduleContent rows ending in a Button row.
            ChildDao childDao = new ChildDao(_connection);
            LGVaccineRecordDao lgVaccineRecordDao = new LGVaccineRecordDao(_connection);
            ScheduleDao scheduleDao = new ScheduleDao(_connection);
            VaccineLogic vaccineLogic = new VaccineLogic(_connection);

            // All children are loaded once for name and colour lookups. Vaccine records come from
            // the record table by date; the other entries come from the schedule table by
            // yyyy/MM/dd text.
            List<Child> childList = childDao.FindAllChilds();
            List<LGVaccineRecord> programVaccines = lgVaccineRecordDao.FindAllVaccineRecordByDate(date);
            List<Schedule> scheduleList = scheduleDao.FindLGSchedulesByDate(date.ToString("yyyy/MM/dd"));
            // This one list instance is cleared and refilled for each group and passed to each
            // LGDailyScheduleGroup constructor in turn.
            List<LGDailyScheduleContent> lGDailyScheduleContentList = new List<LGDailyScheduleContent>();
            List<LGDailyScheduleGroup> lGDailyScheduleGroupList = new List<LGDailyScheduleGroup>();
            LGDailyScheduleContent lGDailyScheduleContent;

            //予防接種予定リストを取得
            var scheduledVaccines = from programVaccine in programVaccines.Where(x => x.CompletionDate == null && x.ScheduledDate.HasValue).ToList()
                                    join childTemp in childList on programVaccine.ChildId equals childTemp.ChildId into temp
                                    from childTemp in temp.DefaultIfEmpty()
                                    orderby childTemp?.Birthday
                                    select programVaccine;
            // A scheduled record has no CompletionDate and has a ScheduledDate. The left join
            // orders records by their child's birthday; records whose child is missing are ordered
            // as a null birthday. The query runs again at each Count call.
            if (scheduledVaccines.Count() > 0)
            {
                // The list is still empty here; clearing it follows the same refill pattern as the
                // later groups.
                lGDailyScheduleContentList.Clear();
                // GroupBy keeps groups in the order of each child's first record, so children
                // appear by birthday. Each group repeats the scheduled-date header, then the child
                // name row, then one row per vaccine.
                foreach (var item in scheduledVaccines.ToList().GroupBy(o => o.ChildId))
                {
                    //予防接種の子供情報
                    Child child = childList.FirstOrDefault(o => o.ChildId == item.Key);
                    lGDailyScheduleContent = new LGDailyScheduleContent
                    {
                        Title = "予防接種予定日",
                        ScheduleType = (int)DailyScheduleTypeEnum.VaccineHeader,
                        VaccineStatus = (int)VaccineStatusEnum.UnVaccination,
                    };
                    lGDailyScheduleContentList.Add(lGDailyScheduleContent);
                    // The child is looked up by the group key and its fields are read directly, so
                    // every record must belong to a loaded child.
                    lGDailyScheduleContent = new LGDailyScheduleContent
                    {
                        Title = child.Name,
                        ScheduleType = (int)DailyScheduleTypeEnum.ChildNameItem,
                        ChildImgColor = child.ImgColor,
                        ChildType = child.ChildType
                    };
                    lGDailyScheduleContentList.Add(lGDailyScheduleContent);
                    //ワクチン
                    foreach (var programVaccine in item.ToList())
                    {
                        // The display title comes from VaccineLogic, built from the vaccine id,
                        // name, phase and step.
                        string vaccineTitle = vaccineLogic.GetVaccineInfo(programVaccine.VaccineId, programVaccine.VaccineName, programVaccine.Phase, programVaccine.Step);
                        lGDailyScheduleContent = new LGDailyScheduleContent
                        {
                            Title = vaccineTitle,
                            ChildId = programVaccine.ChildId,
                            ScheduleType = (int)DailyScheduleTypeEnum.VaccineItem,
                            VaccineStatus = (int)VaccineStatusEnum.UnVaccination,
                        };
                        lGDailyScheduleContentList.Add(lGDailyScheduleContent);
                    }
                }
            }
            //予防接種済みリストを取得
            var completeVaccines = from completeVaccine in programVaccines.Where(x => x.CompletionDate != null).ToList()
                                   join childTemp in childList on completeVaccine.ChildId equals childTemp.ChildId into temp
                                   from childTemp in temp.DefaultIfEmpty()
                                   orderby childTemp?.Birthday
                                   select completeVaccine;
            // Completed records are those with a CompletionDate, ordered and grouped the same way.
            // Their rows are appended to the scheduled rows without clearing, so both sections
            // share the one vaccination group.
            if (completeVaccines.Count() > 0)
            {
                foreach (var item in completeVaccines.ToList().GroupBy(o => o.ChildId))
                {
                    Child child = childList.FirstOrDefault(o => o.ChildId == item.Key);
                    lGDailyScheduleContent = new LGDailyScheduleContent
                    {
                        Title = "予防接種済み",
                        ScheduleType = (int)DailyScheduleTypeEnum.VaccineHeader,
                        VaccineStatus = (int)VaccineStatusEnum.Vaccinated,
                    };
                    lGDailyScheduleContentList.Add(lGDailyScheduleContent);
                    lGDailyScheduleContent = new LGDailyScheduleContent
                    {
                        Title = child.Name,
                        ScheduleType = (int)DailyScheduleTypeEnum.ChildNameItem,
                        ChildImgColor = child.ImgColor,
                        ChildType = child.ChildType
                    };
                    lGDailyScheduleContentList.Add(lGDailyScheduleContent);
                    //ワクチン
                    foreach (var programVaccine in item.ToList())
                    {
                        string vaccineTitle = vaccineLogic.GetVaccineInfo(programVaccine.VaccineId, programVaccine.VaccineName, programVaccine.Phase, programVaccine.Step);
                        lGDailyScheduleContent = new LGDailyScheduleContent
                        {
                            Title = vaccineTitle,
                            ChildId = programVaccine.ChildId,
                            ScheduleType = (int)DailyScheduleTypeEnum.VaccineItem,
                            VaccineStatus = (int)VaccineStatusEnum.Vaccinated,
                        };
                        lGDailyScheduleContentList.Add(lGDailyScheduleContent);
                    }
                }
            }
            //予防接種リストがあるかどうか
            if (completeVaccines.Count() > 0 || scheduledVaccines.Count() > 0)
            {
                //ボタン
                lGDailyScheduleContent = new LGDailyScheduleContent { ScheduleType = (int)DailyScheduleTypeEnum.Button };
                // The group is added only when either section has rows, and its single Button row
                // comes after both sections.
                lGDailyScheduleContentList.Add(lGDailyScheduleContent);
                LGDailyScheduleGroup lGDailyScheduleGroup = new LGDailyScheduleGroup("予防接種", lGDailyScheduleContentList);
                //結果リストを追加
                lGDailyScheduleGroupList.Add(lGDailyScheduleGroup);
            }
            //乳幼児健診リストを取得
            var infantChecks = from infantCheck in scheduleList.Where(x => x.Category == (int)ScheduleCategoryEnum.CMSInfantMedicalExamination).ToList()
                               join childTemp in childList on infantCheck.Childs equals childTemp.ChildId into temp
                               from childTemp in temp.DefaultIfEmpty()
                               orderby childTemp?.Birthday
                               select infantCheck;
            // CMS infant-exam schedules join on Childs, the schedule's child id, and follow the
            // same birthday order.
            if (infantChecks.Count() > 0)
            {
                lGDailyScheduleContentList.Clear();
                foreach (var item in infantChecks.ToList().GroupBy(o => o.Childs))
                {
                    //子供情報を取得
                    Child child = childList.FirstOrDefault(o => o.ChildId == item.Key);
                    // Unlike the vaccination group, every exam row gets its own child name row, so
                    // two exams for one child show the name twice. Id carries the ForeignId and
                    // Title the Reservation text.
                    foreach (var infantCheck in item.ToList())
                    {
                        lGDailyScheduleContent = new LGDailyScheduleContent
                        {
                            Title = child.Name,
                            ScheduleType = (int)DailyScheduleTypeEnum.ChildNameItem,
                            ChildImgColor = child.ImgColor,
                            ChildType = child.ChildType
                        };
                        lGDailyScheduleContentList.Add(lGDailyScheduleContent);
                        lGDailyScheduleContent = new LGDailyScheduleContent
                        {
                            Id = infantCheck.ForeignId,
                            ChildId = infantCheck.Childs,
                            Title = infantCheck.Reservation,
                            ScheduleType = (int)DailyScheduleTypeEnum.InfantMedicalExamItem
                        };
                        lGDailyScheduleContentList.Add(lGDailyScheduleContent);
                    }
                }
                //ボタン
                lGDailyScheduleContent = new LGDailyScheduleContent { ScheduleType = (int)DailyScheduleTypeEnum.Button };
                lGDailyScheduleContentList.Add(lGDailyScheduleContent);
                LGDailyScheduleGroup lGDailyScheduleGroup = new LGDailyScheduleGroup("乳幼児健診", lGDailyScheduleContentList);
                //結果リストを追加
                lGDailyScheduleGroupList.Add(lGDailyScheduleGroup);
            }
            //妊婦健診リストを取得
            var maternityChecks = from maternityCheck in scheduleList.Where(x => x.Category == (int)ScheduleCategoryEnum.MaternityHealthExamination).ToList()
                                  join childTemp in childList on maternityCheck.Childs equals childTemp.ChildId into temp
                                  from childTemp in temp.DefaultIfEmpty()
                                  orderby childTemp?.Birthday
                                  select maternityCheck;
            if (maternityChecks.Count() > 0)
            {
                lGDailyScheduleContentList.Clear();
                // Grouped by child in the same birthday order as the infant exams.
                foreach (var item in maternityChecks.ToList().GroupBy(o => o.Childs))
                {
                    //子供情報を取得
                    Child child = childList.FirstOrDefault(o => o.ChildId == item.Key);
                    foreach (var maternityCheck in item.ToList())
                    {
                        //同じ子供に複数件ある場合、予定は表示しない
                        if (item.Count() > 1 && maternityCheck.SubCategory == 0)
                        {
                            // With more than one entry for a child that day, every SubCategory 0
                            // entry is dropped. One SubCategory 0 entry plus one other shows only
                            // the other. Two SubCategory 0 entries show nothing for that child.
                            continue;
                        }

                        //子供名
                        lGDailyScheduleContent = new LGDailyScheduleContent
                        {
                            Title = child.Name,
                            ScheduleType = (int)DailyScheduleTypeEnum.ChildNameItem,
                            ChildImgColor = child.ImgColor,
                            ChildType = child.ChildType
                        };
                        lGDailyScheduleContentList.Add(lGDailyScheduleContent);
                        //レコード
                        string recordTxt = "妊婦健診の記録があります";
                        // SubCategory 0 entries get the planned-exam wording, prefixed with the
                        // Reservation text when present; all others keep the record wording.
                        if (maternityCheck.SubCategory == 0)
                        {
                            recordTxt = string.IsNullOrEmpty(maternityCheck.Reservation) ?
                                                                        "妊婦健診の予定があります"
                                                                        : maternityCheck.Reservation + "で妊婦健診の予定があります";
                        }
                        // Fields hold other data here: Id holds the schedule's Memo, SubTitle its
                        // ForeignId and VaccineStatus its SubCategory.
                        lGDailyScheduleContent = new LGDailyScheduleContent
                        {
                            Id = maternityCheck.Memo,
                            ChildId = maternityCheck.Childs,
                            Title = recordTxt,
                            SubTitle = maternityCheck.ForeignId,
                            ScheduleType = (int)DailyScheduleTypeEnum.MaternityHealthExamItem,
                            VaccineStatus = maternityCheck.SubCategory,
                        };
                        lGDailyScheduleContentList.Add(lGDailyScheduleContent);
                    }
                }
                //ボタン
                lGDailyScheduleContent = new LGDailyScheduleContent { ScheduleType = (int)DailyScheduleTypeEnum.Button };
                lGDailyScheduleContentList.Add(lGDailyScheduleContent);
                LGDailyScheduleGroup lGDailyScheduleGroup = new LGDailyScheduleGroup("妊婦健診", lGDailyScheduleContentList);
                //結果リストを追加
                lGDailyScheduleGroupList.Add(lGDailyScheduleGroup);
            }
            //イベントリストを取得
            List<Schedule> eventList = scheduleList.Where(x => x.Category == (int)ScheduleCategoryEnum.Event).ToList();
            // Events have no child rows and keep the DAO's order; Title is the Reservation text
            // and Id the ForeignId.
            if (eventList.Count > 0)
            {
                lGDailyScheduleContentList.Clear();
                foreach (Schedule schedule in eventList)
                {
                    lGDailyScheduleContent = new LGDailyScheduleContent
                    {
                        Title = schedule.Reservation,
                        Id = schedule.ForeignId,
                        ScheduleType = (int)DailyScheduleTypeEnum.EventItem,
                    };
                    lGDailyScheduleContentList.Add(lGDailyScheduleContent);
                }
                //ボタン
                lGDailyScheduleContent = new LGDailyScheduleContent { ScheduleType = (int)DailyScheduleTypeEnum.Button };
                lGDailyScheduleContentList.Add(lGDailyScheduleContent);
                LGDailyScheduleGroup lGDailyScheduleGroup = new LGDailyScheduleGroup("参加予定のイベント", lGDailyScheduleContentList);
                //結果リストを追加
                lGDailyScheduleGroupList.Add(lGDailyScheduleGroup);
            }
            //メモ情報を取得
            Schedule scheduleMemo = scheduleList.Where(x => x.Category == (int)ScheduleCategoryEnum.Memo).FirstOrDefault();
            // Only the first Memo schedule of the date is shown. Id is the text 0 when none
            // exists, and SaveMemo converts that back to id 0.
            lGDailyScheduleContentList.Clear();
            //メモ
            lGDailyScheduleContent = new LGDailyScheduleContent
            {
                Id = scheduleMemo == null ? "0" : scheduleMemo.ScheduleId.ToString(),
                Title = scheduleMemo == null ? null : scheduleMemo.Memo,
                ScheduleType = (int)DailyScheduleTypeEnum.MemoItem,
            };
            lGDailyScheduleContentList.Add(lGDailyScheduleContent);
            //ボタン
            lGDailyScheduleContent = new LGDailyScheduleContent { ScheduleType = (int)DailyScheduleTypeEnum.Button };
            lGDailyScheduleContentList.Add(lGDailyScheduleContent);
            LGDailyScheduleGroup lGDailyScheduleGroupM = new LGDailyScheduleGroup("メモ", lGDailyScheduleContentList);
            //結果リストを追加
            lGDailyScheduleGroupList.Add(lGDailyScheduleGroupM);
            // The memo group is always added, so the result has at least one group.
            return lGDailyScheduleGroupList;
        }

        /// <summary>
        /// 通知リストを取得
        /// </summary>
        /// <returns>通知リスト</returns>
        public List<NotificationGroup> GetNotificationList()
        {
            // Builds the notification screen from book-sharing, operator, event and vaccination
            // groups. Each item is marked read or unread against the already-read table. Only
            // schedules dated today or later are considered, and empty groups are removed before
            // returning.
            ChildDao childDao = new ChildDao(_connection);
            ScheduleDao scheduleDao = new ScheduleDao(_connection);
            NotificationDao notificationDao = new NotificationDao(_connection);
            HealthCareNurseDao healthCareNurseDao = new HealthCareNurseDao(_connection);

            NotificationLogic notificationLogic = new NotificationLogic(_connection);

            List<Child> childList = childDao.FindAllChilds();
            // Both bounds are yyyy/MM/dd text compared as strings. dateLimit, seven days ahead,
            // marks which vaccination dates count as near and which upcoming events are shown.
            string today = DateTime.Today.ToString("yyyy/MM/dd");
            string dateLimit = DateTime.Today.AddDays(7).ToString("yyyy/MM/dd");

            //スケジュールリストを取得
            var allSchedules = scheduleDao.FindAllSchedules().Where(x => String.Compare(x.ScheduleDate, today) >= 0);
            //予定リスト
            List<Schedule> scheduleList = allSchedules.Where(x => x.Category == (int)ScheduleCategoryEnum.Vaccine && x.SubCategory == 1).ToList();
            //記録リスト
            List<Schedule> recordList = allSchedules.Where(x => x.Category == (int)ScheduleCategoryEnum.Vaccine && x.SubCategory == 0).ToList();
            //イベントリスト
            List<Schedule> eventList = allSchedules.Where(x => x.Category == (int)ScheduleCategoryEnum.Event && string.Compare(x.ScheduleDate, today) >= 0).ToList();
            
            //通知リストを取得
            var allNotifications = notificationDao.FindAll();
            // Only the first three operation notifications are kept, in the DAO's order.
            var notificationList = allNotifications.Where(x => x.Type == (int)NotificationTypeEnum.OperationNotification).ToList().Take(3);
            // Share, child-alarm and reminder notifications are split out in full; the
            // book-sharing group uses only the first share entry.
            var bookSharingList = allNotifications.Where(x => x.Type == (int)NotificationTypeEnum.ShareNotification).ToList();
            var childAlermList = allNotifications.Where(x => x.Type == (int)NotificationTypeEnum.ChildAlerm).ToList();
            var reminderList = allNotifications.Where(x => x.Type == (int)NotificationTypeEnum.Reminder).ToList();

            List<HealthCareNurse> healthCareNurseList = healthCareNurseDao.FindAll();

            //予防接種のお知らせリスト
            List<NotificationGroup> reminderResultList = new List<NotificationGroup>();
            List<NotificationContent> schedules = new List<NotificationContent>();
            List<NotificationContent> allSchedulesItems = new List<NotificationContent>();
            // Same stored flag as in GetNotificationParamList. Here, false suppresses the
            // vaccination-record items for children without near planned dates.
            bool isVaccineLocalPushEnabled = bool.Parse(Acr.Settings.Settings.Local.Get<string>("SettingServiceKey_IsVaccineLocalPushEnabled", true.ToString()));

            //既読又は未読の確認用
            AlreadyReadNotificationDao alreadyReadNotificationDao = new AlreadyReadNotificationDao(_connection);
            // NotificationLogic checks each item's read state against this one loaded snapshot.
            List<AlreadyReadNotification> alreadyReadNotifications = alreadyReadNotificationDao.FindAll();

            //ブック共有のお知らせ
            if (bookSharingList != null && bookSharingList.Count > 0)
            {
                // Only the first share notification's title and link are shown.
                var contentList = new List<NotificationContent>();
                contentList.Add(
                    new NotificationContent()
                    {
                        NotificationType = (int)NotificationTypeEnum.ShareNotification,
                        GroupType = (int)NotificationGroupType.Share,
                        Message = bookSharingList[0].Title,
                        LinkURL = bookSharingList[0].LinkURL
                    });
                var share = new NotificationGroup("ブック共有のお知らせ", contentList);
                reminderResultList.Add(share);
            }
            //運営からのお知らせ
            if ((notificationList != null && notificationList.Any())
                || (SettingsManager.Settings.MyNurseRegistrationEnabled && (healthCareNurseList == null || healthCareNurseList.Count <= 0))
                || (reminderList != null && reminderList.Any()))
            {
                // The operator group appears when there are operation notifications, a
                // nurse-registration prompt is due, or reminder-type notifications exist. Its
                // items come in that order: operator items, the prompt, then reminders.
                var contentList = new List<NotificationContent>();

                #region 「運営からのお知らせ」
                foreach (var notification in notificationList)
                {
                    contentList.Add(
                        new NotificationContent()
                        {
                            NotificationType = (int)NotificationTypeEnum.OperationNotification,
                            SelectedDate = DateUtil.YyyyMMddStringFromDate(notification.Date.Value),
                            DisplayDate = FormatUtil.DateToJapaneseWeek(notification.Date.Value),
                            GroupType = (int)NotificationGroupType.Operation,
                            Message = notification.Title,
                            ForeignID = notification.NotificationId.ToString(),
                            LinkURL = notification.LinkURL
                        });
                }
                #endregion

                #region 「みまもり」
                if (SettingsManager.Settings.MyNurseRegistrationEnabled)
                {
                    if (healthCareNurseList == null || healthCareNurseList.Count <= 0)
                    {
                        // Prompt with the fixed ForeignID HealthCareNurse and no date or link. It
                        // appears while nurse registration is enabled and no nurse record exists,
                        // and stops once InsertOrUpdateHealthCareNurseData stores one.
                        contentList.Add(
                            new NotificationContent()
                            {
                                NotificationType = (int)NotificationTypeEnum.OperationNotification,
                                SelectedDate = null,
                                DisplayDate = null,
                                GroupType = (int)NotificationGroupType.Operation,
                                Message = "マイ保健師を登録してください。",
                                ForeignID = "HealthCareNurse",
                                LinkURL = null
                            });
                    }
                }                
                #endregion

                #region 「（新タイプ）運営からのお知らせ」
                    // Reminder-type items show today's date and use their link as both ForeignID
                    // and LinkURL.
                    foreach (var reminder in reminderList)
                    {
                        contentList.Add(
                            new NotificationContent()
                            {
                                NotificationType = (int)NotificationTypeEnum.Reminder,
                                DisplayDate = FormatUtil.DateToJapaneseWeek(DateTime.Today),
                                GroupType = (int)NotificationGroupType.Operation,
                                Message = reminder.Title,
                                ForeignID = reminder.LinkURL,
                                LinkURL = reminder.LinkURL
                            });
                    }
                #endregion

                foreach (var content in contentList)
                {
                    bool haveRead = notificationLogic.GetReadStatu(content, alreadyReadNotifications);
                    content.HaveRead = haveRead;

                    // An operator item without a link always shows as unread, whatever the read
                    // table says; this includes the nurse prompt.
                    if (string.IsNullOrEmpty(content.LinkURL))
                    {
                        content.HaveRead = false;
                    }
                }

                var reminderGroup = new NotificationGroup("運営からのお知らせ", contentList);
                reminderResultList.Add(reminderGroup);
            }

            //イベントのお知らせ
            if (eventList != null && eventList.Count > 0)
            {
                // Stopped events cancel the matching active ones: every Do entry sharing a Stop
                // entry's ForeignId is removed, so only the cancellation notice remains.
                List<NotificationContent> eventContent = new List<NotificationContent>();
                List<Schedule> stopEvents = eventList.Where(x => x.SubCategory == (int)IsStatusEvent.Stop).ToList();
                if (stopEvents != null && stopEvents.Count > 0)
                {
                    foreach (var stopEvent in stopEvents)
                    {
                        eventList.RemoveAll(x => x.ForeignId == stopEvent.ForeignId && x.SubCategory == (int)IsStatusEvent.Do);
                    }
                }
                // Active events more than seven days ahead are dropped. Stop notices stay whatever
                // their date, as long as it is today or later.
                eventList.RemoveAll(x => x.SubCategory == (int)IsStatusEvent.Do && string.Compare(x.ScheduleDate, dateLimit) > 0);

                if (eventList != null && eventList.Count > 0)
                {
                    foreach (var item in eventList)
                    {
                        // Active events show their Reservation text; stopped ones show the same
                        // text with a cancellation suffix. ChildId carries the SubCategory as
                        // text.
                        eventContent.Add(
                         new NotificationContent()
                         {
                             NotificationType = (int)NotificationTypeEnum.EventNotification,
                             SelectedDate = item.ScheduleDate,
                             DisplayDate = FormatUtil.DateToJapaneseWeek(DateUtil.DateFromYyyyMMddSlashString(item.ScheduleDate)),
                             GroupType = (int)NotificationGroupType.Event,
                             Message = item.SubCategory == (int)IsStatusEvent.Do ? item.Reservation : (item.Reservation + "が中止になりました。"),
                             ForeignID = item.ForeignId,
                             ChildId = item.SubCategory.ToString(),
                         });
                    }
                    foreach (var content in eventContent)
                    {
                        bool haveRead = notificationLogic.GetReadStatu(content, alreadyReadNotifications);
                        content.HaveRead = haveRead;
                    }

                    var eventGroup = new NotificationGroup("イベントのお知らせ", eventContent);
                    reminderResultList.Add(eventGroup);
                }
            }

            //未読の数を数える
            foreach (Child child in childList)
            {
                //子供の状態が胎児又は生まれている時
                if (child.ChildType != (int)ChildType.NoBirth)
                {
                    // An exception for one child is swallowed, so the remaining children are still
                    // processed; items already added for that child stay in the list.
                    try
                    {
                        //予定リストの走査
                        List<IGrouping<string, Schedule>> scheduleGroupList = scheduleList.Where(x => child.ChildId.Equals(x.Childs)).GroupBy(x => x.ScheduleDate).ToList();
                        bool cmsSchedules = false;
                        if (scheduleGroupList != null && scheduleGroupList.Count > 0)
                        {
                            foreach (IGrouping<string, Schedule> item in scheduleGroupList)
                            {
                                // Any planned date within seven days marks the child as having
                                // near schedules, which suppresses the record prompt below.
                                if (string.Compare(item.Key, dateLimit, StringComparison.Ordinal) <= 0)
                                {
                                    cmsSchedules = true;
                                }
                                // With ChildIconAndColorChooseEnabled on, the child's name is left
                                // out of the message text.
                                schedules.Add(new NotificationContent()
                                {
                                    NotificationType = (int)NotificationTypeEnum.ProgramNotification,
                                    ChildId = child.ChildId,
                                    Name = child.Name,
                                    ChildColor = child.ImgColor,
                                    SelectedDate = item.Key,
                                    DisplayDate = FormatUtil.DateToJapaneseWeek(DateUtil.DateFromYyyyMMddSlashString(item.Key)),
                                    Message = (SettingsManager.Settings.ChildIconAndColorChooseEnabled ? "" : child.Name + "の") + "予防接種予定日です。", //設定がの場合、子供名前を出力しない
                                    GroupType = (int)NotificationGroupType.Vaccine
                                });
                            }
                        }

                        //本日からの７日間の該当日程は予定がない場合、実施記録のアラームを行う
                        if (!cmsSchedules)
                        {
                            // continue moves on to the next child from inside the try block.
                            if (isVaccineLocalPushEnabled == false)
                            {
                                continue;
                            }
                            //記録スケジュールリストは７日間以内でのデータをチェック
                            int totalCount = recordList.Count(x => x.Childs == child.ChildId && (string.Compare(x.ScheduleDate, dateLimit, StringComparison.Ordinal) <= 0));
                            // Counts this child's recorded vaccination schedules dated up to seven
                            // days ahead. With three such rows, one item is added whose ForeignID
                            // is 3 and whose message is built from that count.
                            if (totalCount > 0)
                            {
                                allSchedulesItems.Add(new NotificationContent()
                                {
                                    NotificationType = (int)NotificationTypeEnum.SuitableNotification,
                                    ChildId = child.ChildId,
                                    Name = child.Name,
                                    ChildColor = child.ImgColor,
                                    GroupType = (int)NotificationGroupType.Vaccine,
                                    ForeignID = totalCount.ToString(),//ナンバーを送る、７日間以内での子供のレコード数量,
                                    DisplayDate = FormatUtil.DateToJapaneseWeek(DateTime.Today),
                                    Message = FormatUtil.SuitableSchduleMessage(totalCount, child.Name),
                                });
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //続きの過程で、大丈夫です。
                    }
                }
            }
            //子供の予定と実施記録をローカルプッシュ通知と統一するために、日付順
            List<NotificationContent> notifyLocalPushSchedules = new List<NotificationContent>();
            // Planned items are sorted by SelectedDate text; the record prompts follow in child
            // order.
            notifyLocalPushSchedules.AddRange(schedules.OrderBy(x => x.SelectedDate));
            notifyLocalPushSchedules.AddRange(allSchedulesItems);

            //子供アラームのお知らせを取得
            #region 子供アラーム
            if (childAlermList != null && childAlermList.Any())
            {
                foreach (Notification childAlerm in childAlermList)
                {
                    // A child alarm whose ItemId matches no loaded child is still shown, with an
                    // empty name and colour 0.
                    Child childInfo = childList.FirstOrDefault(x => x.ChildId.Equals(childAlerm.ItemId));
                    string name = childInfo?.Name ?? string.Empty;
                    int color = childInfo?.ImgColor ?? 0;
                    notifyLocalPushSchedules.Add(new NotificationContent()
                    {
                        NotificationType = (int)NotificationTypeEnum.ChildAlerm,
                        SelectedDate = DateUtil.YyyyMMddStringFromDate(childAlerm.Date.Value),
                        DisplayDate = FormatUtil.DateToJapaneseWeek(childAlerm.Date.Value),
                        GroupType = (int)NotificationGroupType.Vaccine,
                        Message = childAlerm.Title,
                        LinkURL = childAlerm.LinkURL,
                        ChildId = childAlerm.ItemId,
                        Name = name,
                        ChildColor = color
                    }
                );
                }
            }
            #endregion

            #region 予防接種プッシュ通知
            //予約リストを取得
            InjectionReservationDao injectionReservationDao = new InjectionReservationDao(_connection);
            // Each injection reservation becomes one item in the vaccination group, with its
            // status copied into Status.
            List<InjectionReservation> reservationList = injectionReservationDao.GetInjectionReservations();
            if (reservationList != null && reservationList.Any())
            {
                foreach (InjectionReservation ir in reservationList)
                {
                    Child childInfo = childList.FirstOrDefault(x => x.ChildId.Equals(ir.ChildId));
                    string name = childInfo?.Name ?? string.Empty;
                    int color = childInfo?.ImgColor ?? 0;
                    // One cancelled status gets a fixed text. Every other status is formatted with
                    // the child's name and the status's display description; the name is left out
                    // when ChildIconAndColorChooseEnabled is on.
                    string message = (ir.ReservationStatus.Equals((byte)InjectionReservationStatusEnum.CancelledFromJiimo) ? "予約していたワクチンの接種が見合わせになりました。" : string.Format("{0}予防接種の予約が{1}されました。", SettingsManager.Settings.ChildIconAndColorChooseEnabled ? string.Empty : name + "の", EnumUtil<InjectionReservationStatusEnum>.DisplayDescription((InjectionReservationStatusEnum)ir.ReservationStatus)));
                    // DisplayDate uses OperationDate for the CompeletedWithAnOpportunity status
                    // and ReservationDate otherwise; the chosen date must be set, since its Value
                    // is read directly.
                    notifyLocalPushSchedules.Add(new NotificationContent()
                    {
                        NotificationType = (int)NotificationTypeEnum.JiimoNotification,
                        DisplayDate = FormatUtil.DateToJapaneseWeek(ir.ReservationStatus.Equals((byte)InjectionReservationStatusEnum.CompeletedWithAnOpportunity) ? ir.OperationDate.Value : ir.ReservationDate.Value),
                        GroupType = (int)NotificationGroupType.Vaccine,
                        Message = message,
                        ChildId = ir.ChildId,
                        ForeignID = ir.Id,
                        Status = ir.ReservationStatus,
                        Name = name,
                        ChildColor = color
                    });
                }
            }

            // Read state is applied the same way to planned items, record prompts, child alarms
            // and reservations.
            foreach (var content in notifyLocalPushSchedules)
            {
                bool haveRead = notificationLogic.GetReadStatu(content, alreadyReadNotifications);
                content.HaveRead = haveRead;
            }
            #endregion

            NotificationGroup reminderResultGroup = new NotificationGroup("予防接種のお知らせ", notifyLocalPushSchedules);
            // The vaccination group is added last and only when it has items.
            if (notifyLocalPushSchedules != null && notifyLocalPushSchedules.Count > 0)
            {
                reminderResultList.Add(reminderResultGroup);
            }
            // Any group left empty is removed, so callers never receive an empty group.
            return reminderResultList.FindAll(o => o.Count > 0);
        }

        /// <summary>
        /// 未読数を取得
        /// </summary>
        /// <returns>未読数（通知がない場合は-1）</returns>
        public int GetNotReadCount()
        {
            // Counts unread items across all groups by rebuilding the whole notification list, so
            // each call costs as much as GetNotificationList. Items of type NotificationTitle are
            // left out of both counts. The method returns -1 when no countable item exists, as
            // opposed to 0 when every item has been read.
            List<NotificationGroup> reminderResultList = GetNotificationList();
            int count = 0;
            int totalCount = 0;
            foreach (var o in reminderResultList)
            {
                var o2 = o.Where(x => x.NotificationType != (int)NotificationTypeEnum.NotificationTitle).ToList();
                int notReadCount = o2.Count(x => x.HaveRead == false);
                totalCount += o2.Count();
                count += notReadCount;
            }
            if (totalCount == 0)
            {
                return (count = -1);
            }
            else
            {
                return count;
            }

        }

        /// <summary>
        /// 通知一でのデータの「見ました」情報を更新する
        /// </summary>
        /// <param name="content">スケジュール記録list</param>
        /// <returns></returns>
        public void SetReadStatu(List<NotificationContent> content)
        {
            // Hands the given items to NotificationLogic to be marked as read, over the shared
            // connection.
            NotificationLogic notificationLogic = new NotificationLogic(_connection);
            notificationLogic.SetReadStatu(content);
        }

        /// <summary>
        /// サーバから引っぱりモード
        /// </summary>
        /// <returns></returns>
        public string ShouldLoadSeverBookSharing()
        {
            // Returns the link of the first share notification when it contains a fixed path
            // segment. It returns null otherwise, including when no share notification exists.
            NotificationDao notificationDao = new NotificationDao(_connection);
            Notification notification = notificationDao.FindAll()
                .Where(x => x.Type == (int)NotificationTypeEnum.ShareNotification)
                .FirstOrDefault();
            if (notification != null && notification.LinkURL.Contains("sharingmessenger/k/"))
            {
                return notification.LinkURL;
            }
            else { return null; }
        }

        /// <summary>
        /// お知らせを全て削除
        /// </summary>
        public void DeleteSeverUrl()
        {
            // Deletes every notification row of every type, not only share entries, so operator,
            // reminder and child-alarm items also disappear from GetNotificationList.
            NotificationDao notificationDao = new NotificationDao(_connection);
            notificationDao.DeleteAll();
        }

        /// <summary>
        /// 保健師情報を取得
        /// </summary>
        /// <returns>保健師情報</returns>
        public HealthCareNurse FindHealthCareNurseData()
        {
            // Returns the first nurse record, or null when the table is empty.
            HealthCareNurseDao HealthCareNurseDao = new HealthCareNurseDao(_connection);
            List<HealthCareNurse> healthCareNurses = HealthCareNurseDao.FindAll();

            if (healthCareNurses != null && healthCareNurses.Count > 0)
            {
                return healthCareNurses[0];
            }
            return null;
        }

        /// <summary>
        /// 保健師の情報を更新
        /// </summary>
        /// <param name="data">保健師の情報</param>
        public void InsertOrUpdateHealthCareNurseData(HealthCareNurse data)
        {
            // Keeps at most one nurse record: the table is emptied, then a fresh entity is
            // inserted with only NurseName, AreaManager and Area copied from data. Any other
            // fields of data are not stored.
            HealthCareNurseDao HealthCareNurseDao = new HealthCareNurseDao(_connection);
            HealthCareNurseDao.DeleteAll();
            HealthCareNurse healthCareNurse = new HealthCareNurse();
            healthCareNurse.NurseName = data.NurseName;
            healthCareNurse.AreaManager = data.AreaManager;
            healthCareNurse.Area = data.Area;
            HealthCareNurseDao.Insert(healthCareNurse);
        }
    }
}
