/*
 * Checks the rules the sync uses to derive schedules. The pure calculations (check-up dates, age,
 * pregnancy status, vaccine notice names and the notice message) are called directly. The last two
 * tests run DataSyncService.SaveAllData on a ScheduleDb and read the tables back. Several tests
 * register an ISettings singleton in the global MvvmCross container before calling the code, and
 * the most recent registration is the one in effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoRa.Core.Utils;
using GarviDor.Core.Http;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Models.Logic;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using Xunit;

namespace GarviDor.Tests
{
    // the rules the sync derives the schedules by, and SaveAllData against a temp database.
    public class ScheduleRuleTests
    {
        [Theory]
        [InlineData("2025/01/31", 0, "2025/02/21")]   // one month less a week, from the clamped 02/28
        [InlineData("2024/01/31", 0, "2024/02/22")]   // leap year: 02/29 less a week
        [InlineData("2024/05/10", 3, "2025/02/03")]   // nine months less a week
        [InlineData("2024/02/29", 4, "2025/02/28")]   // twelve months on the day
        [InlineData("2024/02/29", 6, "2026/02/28")]
        [InlineData("2024/05/10", 5, "2025/11/10")]
        [InlineData("2024/05/10", 8, "")]             // no such check-up
        [InlineData("", 0, "")]                      // no birthday
        public void InfantCheckUpDates(string birthday, int category, string expected)
        {
            // The logic is built with a null dependency, so these cases hold only while
            // CalculateExaminationDate does not use it. Categories 4 to 6 land on the same day of
            // the month, clamped to the month's end: 2024/02/29 plus 24 months gives 2026/02/28.
            Assert.Equal(expected, new InfantMedicalExaminationLogic(null).CalculateExaminationDate(birthday, category));
        }

        [Theory]
        [InlineData("2024-03-05", "2024-01-20", 0, 1, 14, 45)]   // borrows February's 29 days
        [InlineData("2026-12-14", "2024-02-29", 2, 9, 15, 1019)]
        [InlineData("2026-02-10", "2025-03-20", 0, 10, 21, 327)] // borrows a year
        [InlineData("2026-01-01", "2026-02-01", 0, 0, 0, 0)]     // not born yet
        public void AgeInYearsMonthsDays(string today, string birthday, int years, int months, int days, int totalDays)
        {
            // Trace of the first case: from 01/20 to 03/05 is one whole month, and 5−20 is
            // negative, so the 29 days of February are borrowed to give 14 days. The total is 11
            // days in January, plus 29, plus 5, which is 45. A birthday after today gives all
            // zeros.
            var age = new CalcDateLogic().CalcAge(DateTime.Parse(today), DateTime.Parse(birthday));
            Assert.Equal(new[] { years, months, days, totalDays }, new[] { age.Years, age.Months, age.Days, age.TotalDays });
        }

        [Theory]
        [InlineData("2027-03-01", "2027-03-01", 40, 11, 0)]
        [InlineData("2027-02-19", "2027-03-01", 38, 10, 10)]   // 10 days left rounds up to 2 weeks
        [InlineData("2026-05-25", "2027-03-01", 0, 1, 280)]
        [InlineData("2027-03-05", "2027-03-01", 40, 11, 0)]    // overdue: held at the due date
        public void PregnancyWeeksMonthsAndDaysLeft(string today, string due, int weeks, int months, int left)
        {
            // LeftDays and DaysAway must agree. On the due date the result is 40 weeks, 11 months
            // and 0 days left. On 2026-05-25 there are 280 days left, which is week 0, month 1.
            var status = new CalcDateLogic().CalcPregnancyStatus(DateTime.Parse(today), DateTime.Parse(due));
            Assert.Equal(new[] { weeks, months, left, left }, new[] { (int)status.PregnancyWeeks, (int)status.PregnancyMonths, status.LeftDays, status.DaysAway });
        }

        [Theory]
        [InlineData("V013", 1, 2, "X  初回  2回")]
        [InlineData("V013", 2, 1, "X  追加  1回")]
        [InlineData("V005", 1, 3, "X  3回")]
        [InlineData("V003", 2, 1, "X  第2期  1回")]
        [InlineData("V007", 1, 3, "X  第1期追加  1回")]
        [InlineData("V007", 2, 1, "X  第2期  1回")]
        [InlineData("V001", 1, 3, "X  第1期初回  3回")]
        [InlineData("V001", 1, 4, "X  第1期追加  1回")]
        [InlineData("V999", 1, 1, "X  1期  1回")]
        public void VaccineNoticeNames(string vaccineId, int phase, int step, string expected)
        {
            // The expected string is the name, a label chosen by vaccine ID and phase (and for
            // V001 by step), then the dose count. V001 step 4 turns into 追加 with 1 dose. V999 gets
            // the generic "N期" form.
            Assert.Equal(expected, new VaccineLogic(null).GetVaccineInfo(vaccineId, "X", phase, step));
        }

        // The recommended-vaccines notice takes the child's name as it is, braces included.
        [Theory]
        [InlineData("ゆう{0}")]
        [InlineData("{")]
        public void RecommendedVaccinesMessageKeepsTheNameAsWritten(string name)
        {
            // If the name were used as a format string, "{" would throw a FormatException. A pass
            // therefore shows the name is joined as plain text.
            MvvmCross.Mvx.IoCProvider.RegisterSingleton<ISettings>(new BribeVio.Core.Utils.Settings_BribeVio());
            Assert.Equal(name + "に一週間以内に接種をおすすめするワクチンが4つあります。", FormatUtil.SuitableSchduleMessage(4, name));
        }

        /// <summary>
        /// The smallest payload SaveAllData takes. Its LG code matches the "20218" the tests pass,
        /// and notification Id 7 is read back later as NotificationId.
        /// </summary>
        static AllInfoData Payload(params Child[] children) => new AllInfoData
        {
            UserLGInfo = new UserLGInfo { LGCode = "20218" },
            AnniversaryLst = new List<Anniversary>(),
            NotificationLst = new List<Notification> { new Notification { Id = 7, Title = "お知らせ", Type = 1 } },
            ChildLst = children.ToList(),
        };

        // A dose's schedule row: the completion date wins over the planned date, which wins over the period (時期日).
        [Theory]
        [InlineData(null, null, "2025/03/01", "2025/03/01", "時期日", 0, 0, "V001")]
        [InlineData("2025/03/10", null, "2025/03/01", "2025/03/10", "予定日", 1, 1, "")]
        [InlineData("2025/03/10", "2025/03/12", "2025/03/01", "2025/03/12", "完了日", 2, 3, "")]
        [InlineData(null, null, null, null, null, 0, 0, null)]   // no date at all: neither record nor row
        public void VaccineRecordBecomesOneScheduleRow(string scheduled, string completed, string period,
            string date, string label, int subCategory, int scheduleType, string foreignId)
        {
            using (var db = new ScheduleDb())
            {
                MvvmCross.Mvx.IoCProvider.RegisterSingleton<ISettings>(new Settings_Miretix());
                var data = Payload();
                data.ChildVaccineScheduleLst = new List<ChildVaccineScheduleResponse> { new ChildVaccineScheduleResponse
                {
                    // No child "c1" is in the payload, so the row is saved even though the child
                    // is not listed.
                    ChildID = "c1", VaccineID = "V001", Phase = 1, Step = 1,
                    ScheduledDate = scheduled == null ? (DateTime?)null : DateTime.Parse(scheduled),
                    CompletionDate = completed == null ? (DateTime?)null : DateTime.Parse(completed),
                    ReservationDate = period == null ? (DateTime?)null : DateTime.Parse(period),
                } };

                // Precedence traced: with only the period set, the row keeps 2025/03/01, 時期日, type
                // 0 and ForeignId "V001". With a completion date, that date wins with 完了日,
                // subcategory 2 and type 3.
                new DataSyncService(db.Factory).SaveAllData(data, "20218");

                var rows = db.Connection.Table<Schedule>().ToList().Select(s => (s.ScheduleDate, s.Reservation, s.SubCategory, s.ScheduleType, s.ForeignId, s.Childs));
                // With no date at all, the expected rows are an empty array.
                Assert.Equal(date == null ? new (string, string, int, int, string, string)[0] : new[] { (date, label, subCategory, scheduleType, foreignId, "c1") }, rows);
                Assert.Equal(date == null ? 0 : 1, db.Connection.Table<LGVaccineRecord>().Count());
            }
        }

        [Fact]
        public void EachSyncReplacesTheTablesInOneTransaction()
        {
            using (var db = new ScheduleDb())
            {
                MvvmCross.Mvx.IoCProvider.RegisterSingleton<ISettings>(new Settings_Miretix());
                var service = new DataSyncService(db.Factory);
                var first = Payload(new Child { ChildId = "a", Name = "たろう", ChildType = 1, Birthday = "2025/01/31" },
                    new Child { ChildId = "f", Name = "おなか", ChildType = 0, ExpectedBirthday = "2027/03/01" });
                // A born child "a" and an unborn child "f" are synced, and all eight schedule rows
                // belong to "a".
                service.SaveAllData(first, "20218");

                Assert.Equal(new[] { "a", "a", "a", "a", "a", "a", "a", "a" }, db.Connection.Table<Schedule>().ToList().Select(s => s.Childs));
                Assert.Equal(7, db.Connection.Table<Notification>().Single().NotificationId);

                var second = Payload(new Child { ChildId = "b", Name = "はなみ", ChildType = 1, Birthday = "2024/02/29" });
                service.SaveAllData(second, "20218");
                Assert.Equal("b", db.Connection.Table<Child>().Single().ChildId);
                // Child "a" and its rows are gone. The first subcategory-0 row comes from
                // 2024/02/29: one month later is 03/29, and a week less is 03/22.
                Assert.Equal("2024/03/22", db.Connection.Table<Schedule>().ToList().First(s => s.SubCategory == 0).ScheduleDate);

                // A payload that fails half way leaves the last sync's data.
                var broken = Payload(new Child { ChildId = "c", Name = "じろう", ChildType = 1, Birthday = "2024/05/01" });
                // A null list makes SaveAllData throw part way through.
                broken.NotificationLst = null;
                Assert.ThrowsAny<Exception>(() => service.SaveAllData(broken, "20218"));
                Assert.Equal("b", db.Connection.Table<Child>().Single().ChildId);
                // After the throw, child "b" and eight rows remain, so the earlier deletes were
                // undone along with the failed inserts.
                Assert.Equal(8, db.Connection.Table<Schedule>().Count());
            }
        }
    }
}
