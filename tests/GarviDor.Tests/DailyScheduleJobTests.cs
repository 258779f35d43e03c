/*
 * Checks the day schedule pages and their memos. The device theory plans a dose four days ahead,
 * saves a memo on the following day from the calendar link, then opens the dose day and steps to
 * the next day with the action bar button, reading back both the dose row and the memo, and the
 * memo on the server. The two facts work on a ScheduleDb: one checks which days GetLGScheduleDay
 * steps to, the other that SaveMemo keeps one memo per day and deletes it when saved empty.
 */
using System.Linq;
using GarviDor.Core.Models.Entity;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GarviDor.Tests
{
    // the day's schedule (LGDailyScheduleView pages by schedule day) and its memo (ScheduleService.SaveMemo).
    public class DailyScheduleJobTests
    {
        [Theory]
        [InlineData("BribeVio")]
        [InlineData("ElvoRa")]
        public void TheDoseDayShowsItsRowAndAMemoSavedOnTheNextDayIsKeptThereAndOnTheServer(string head)
        {
            using (var run = new DeviceRun())
            {
                var dose = CalendarJobTests.Today.AddDays(4);
                var open = "link calendarWebView file:///android_asset/Html/Valsato_APP?date=";
                // The memo is written before the dose day is opened, so it can only show on the
                // last screen if paging from the dose day lands on the day after.
                var output = run.Play(head, CalendarJobTests.SignInWithPlannedDose(run, "g-daily", dose) + "tap MainMenu\ntap カレンダー\n" +
                    open + CalendarJobTests.Slash(dose.AddDays(1)) + "\ntap scheduleMemoButton\ntype scheduleMemoEditor 問診票を書いて持っていく\n" +
                    "tap scheduleMemoButton\nback\n" + open + CalendarJobTests.Slash(dose) + "\ntap actionBarNextDateBtn\n");

                // The dose day's screen is read up to the next-date tap, so its vaccine row is
                // checked separately from the memo.
                Assert.Contains("#txtDetailVaccineName \"日本脳炎", SignUp.After(output, open + CalendarJobTests.Slash(dose)));
                var next = SignUp.After(output, "tap actionBarNextDateBtn");
                Assert.Contains("#actionBarTitle \"" + dose.AddDays(1).ToString("yyyy年MM月dd日") + "\"", next);
                Assert.Contains("#scheduleMemoEditor \"問診票を書いて持っていく\"", next);
                var memo = JObject.Parse(run.ServerState())["Accounts"].Single()["Memos"].Single();
                Assert.Equal("問診票を書いて持っていく", (string)memo["Memo"]);
                // The server keeps the memo on the day it was typed (dose + 1), not on the dose
                // day.
                Assert.Equal(dose.AddDays(1), (System.DateTime)memo["Date"]);
            }
        }

        /// <summary>
        /// From 2027/01/15: a step of 0 stays there; -1 goes to 01/10, passing 01/12 and 01/13; +1
        /// goes to 01/20. A step of ±2 goes past the first or last paged day and gives null.
        /// </summary>
        [Theory]
        [InlineData(0, "2027/01/15")]
        [InlineData(-1, "2027/01/10")]
        [InlineData(1, "2027/01/20")]
        [InlineData(-2, null)]
        [InlineData(2, null)]
        public void PagesStepThroughDaysWithPlannedItemsOnly(int step, string expected)
        {
            using (var db = new ScheduleDb())
            {
                db.Add("2027/01/10", 0, 1);     // vaccination planned
                db.Add("2027/01/12", 0, 0, 0);  // vaccination period only: no page of its own
                db.Add("2027/01/13", 3, 0, 0);  // general infant check-up: no page of its own
                db.Add("2027/01/15", 2);
                db.Add("2027/01/20", 5, 0, 3);

                // The step counts paged days relative to the given date, not calendar days.
                Assert.Equal(expected, db.Schedules().GetLGScheduleDay(new System.DateTime(2027, 1, 15), step));
            }
        }

        [Fact]
        public void OneMemoPerDayIsReplacedAndAnEmptyMemoDeletesIt()
        {
            using (var db = new ScheduleDb())
            {
                var schedules = db.Schedules();
                // Two saves for the same day, both with ScheduleId "0", leave one row holding the
                // later text.
                schedules.SaveMemo("0", "持ち物: 母子手帳", "2027/01/10");
                schedules.SaveMemo("0", "持ち物: 母子手帳と問診票", "2027/01/10");
                schedules.SaveMemo("0", "別の日", "2027/01/11");

                // Memos are read straight from the Schedule table as Category 5 rows.
                var memos = db.Connection.Table<Schedule>().Where(x => x.Category == 5).ToList();
                Assert.Equal(new[] { "2027/01/10 持ち物: 母子手帳と問診票", "2027/01/11 別の日" },
                    memos.OrderBy(x => x.ScheduleDate).Select(x => x.ScheduleDate + " " + x.Memo));

                // Saving the row's own ScheduleId with an empty text removes it; the 01/11 memo is
                // left.
                schedules.SaveMemo(memos.First(x => x.ScheduleDate == "2027/01/10").ScheduleId.ToString(), "", "2027/01/10");
                Assert.Equal(new[] { "2027/01/11" }, db.Connection.Table<Schedule>().Where(x => x.Category == 5).ToList().Select(x => x.ScheduleDate));
            }
        }
    }
}
