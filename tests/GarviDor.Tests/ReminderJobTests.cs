/*
 * Checks local reminders on a simulated device and in ScheduleService.GetNotificationParamList. It
 * also covers the alarm cap in BaseNotificationUtil and the timing offsets in LocalPushService.
 * The unit tests add vaccine schedule rows to a ScheduleDb and read back the reminder parameters,
 * or call the notification helpers directly.
 */
using System;
using System.Linq;
using GarviDor.Core;
using GarviDor.Core.Enums;
using GarviDor.Core.Utils;
using GarviDor.Core.Views;
using Xunit;

namespace GarviDor.Tests
{
    // local reminders set from the schedules and the push settings (ScheduleService.GetNotificationParamList, LocalPushService).
    public class ReminderJobTests
    {
        [Theory]
        [InlineData("BribeVio")]
        [InlineData("ElvoRa")]
        public void ThreeDaysBeforeAPlannedDoseItsNotificationOpensThatDay(string head)
        {
            using (var run = new DeviceRun())
            {
                var dose = CalendarJobTests.Today.AddDays(4);
                // The dose is four days ahead and the three-days-before timing is turned on.
                // "clock +2d" then moves the device two days forward, past the alarm day.
                var output = run.Play(head, CalendarJobTests.SignInWithPlannedDose(run, "g-remind", dose, "0990000") + "tap MainMenu\ntap 設定\ntap プッシュ通知\n" +
                    "tap TodayNotificationCheckBox\ncheck EventNotificationSwitch\nback\ntap MainMenu\ntap カレンダー\n" +
                    "link calendarWebView file:///android_asset/Html/Valsato_APP?date=" + CalendarJobTests.Slash(dose.AddDays(-1)) + "\nclock +2d\nnotification 1\n");

                // Worked example: the dose is today+4, so the next alarm is at 08:00 on today+1.
                Assert.Contains("next " + dose.AddDays(-3).ToString("yyyy-MM-dd") + " 08:00 -> GarviDor.Droid.LocalPushClickReceiver", SignUp.After(output, "back"));
                Assert.Contains("1. \"3日後に接種予定の予防接種が1件あります。\"", SignUp.After(output, "clock +2d"));
                var day = SignUp.After(output, "notification 1");
                // The daily screen, open on another day, moves to the reminder's day (the first date of an LG without
                // events or check-ups), its title with it.
                Assert.Contains("Activity: GarviDor.Droid.Views.LGDailyScheduleView", day);
                // The title must switch to the dose day, not the day the calendar link opened.
                Assert.Contains("#actionBarTitle \"" + dose.ToString("yyyy年MM月dd日") + "\"", day);
                Assert.Contains("#txtDetailVaccineName \"日本脳炎", day);
            }
        }

        /// <summary>
        /// Traced with the dose at today+4: a planned dose under three-days-before timing is
        /// reminded at today+1. A period start is reminded on today+4 itself. A given dose gets no
        /// reminder.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 1, "3日後に接種予定の予防接種が1件あります。")]   // planned: the chosen timing (three days before)
        [InlineData(0, 0, 4, "本日から1件の予防接種が受けられるようになります。")] // period only: on the day, whatever the timing
        [InlineData(3, 2, 0, null)]                                          // given: no reminder
        public void AVaccinationFourDaysAheadIsRemindedByItsKind(int scheduleType, int subCategory, int remindInDays, string text)
        {
            using (var db = new ScheduleDb())
            {
                var day = DateTime.Today.AddDays(4);
                db.Add(day.ToString("yyyy/MM/dd"), (int)ScheduleCategoryEnum.Vaccine, subCategory, scheduleType);
                // Only the 0800 at the end of PushTime shows up in the expected times.
                var settings = new PushSettingParam { PushTime = "201501010800", VaccineSwitch = true, ThreeDaysBeforeSwitch = true };

                var reminders = db.Schedules().GetNotificationParamList(settings);

                if (text == null)
                {
                    Assert.Empty(reminders);
                    return;
                }
                var reminder = Assert.Single(reminders);
                // For the first row this is today+1 at 08:00, while the occurrence stays on
                // today+4 at 08:00.
                Assert.Equal(DateTime.Today.AddDays(remindInDays).ToString("yyyyMMdd") + "0800", reminder.NotificateDatetime);
                Assert.Equal(day.ToString("yyyyMMdd") + "0800", reminder.OccursDatetime);
                Assert.Equal(text, reminder.Content);
            }
        }

        // A planned dose left in the past does not silence the child's "available from today" reminders.
        [Fact]
        public void APastPlannedDoseKeepsThePeriodReminder()
        {
            using (var db = new ScheduleDb())
            {
                // One planned dose three days ago and one period start three days ahead; only the
                // period reminder must result.
                db.Add(DateTime.Today.AddDays(-3).ToString("yyyy/MM/dd"), (int)ScheduleCategoryEnum.Vaccine, 1, 1, "予定日");
                db.Add(DateTime.Today.AddDays(3).ToString("yyyy/MM/dd"), (int)ScheduleCategoryEnum.Vaccine, 0, 0, "時期日");

                var reminders = db.Schedules().GetNotificationParamList(new PushSettingParam { PushTime = "201501010800", VaccineSwitch = true });

                Assert.Equal("本日から1件の予防接種が受けられるようになります。", Assert.Single(reminders).Content);
            }
        }

        // At most 64 alarms are set; past and unreadable entries take none of them.
        [Fact]
        public void TheAlarmCapCountsOnlyTheAlarmsSet()
        {
            // 64 future entries plus one past and one unreadable "x" make 66. Only the 64 future
            // ones may be set.
            var list = Enumerable.Range(1, 64).Select(i => new LocalNotificationParam { NotificateDatetime = DateTime.Now.AddDays(i).ToString("yyyyMMddHHmm") }).ToList();
            list.Insert(0, new LocalNotificationParam { NotificateDatetime = DateTime.Now.AddDays(-1).ToString("yyyyMMddHHmm") });
            list.Insert(1, new LocalNotificationParam { NotificateDatetime = "x" });
            var notifications = new CountingNotifications();

            notifications.RegistAllLocalNotification(list);

            Assert.Equal(64, notifications.Count);
        }

        /// <summary>
        /// Exposes the base class's count of alarms set.
        /// </summary>
        sealed class CountingNotifications : BaseNotificationUtil { public int Count => _registedNotificationCount; }

        /// <summary>
        /// From 2027/03/31, the timings step back 0, 1, 3 and 7 days and one month; February 2027
        /// has 28 days, so one month back is 02/28. Undefine returns the minimum date.
        /// </summary>
        [Theory]
        [InlineData(NotificationCategoryEnum.CurrentDayNotification, "2027/03/31")]
        [InlineData(NotificationCategoryEnum.YestodayNotification, "2027/03/30")]
        [InlineData(NotificationCategoryEnum.ThreeDaysBeforeNotification, "2027/03/28")]
        [InlineData(NotificationCategoryEnum.WeekBeforeNotification, "2027/03/24")]
        [InlineData(NotificationCategoryEnum.MonthBeforeNotification, "2027/02/28")]
        [InlineData(NotificationCategoryEnum.Undefine, "0001/01/01")]
        public void TimingsMoveTheReminderBack(NotificationCategoryEnum timing, string expected)
        {
            using (var db = new ScheduleDb())
            {
                var remind = new LocalPushService(db.Factory).CalculateRemindTimeByNotificationCategory(new DateTime(2027, 3, 31, 8, 0, 0), timing);

                Assert.Equal(expected, remind.ToString("yyyy/MM/dd"));
            }
        }
    }
}
