using System;
using System.Globalization;
using System.Net.Http;
using GarviDor.Core.Services;
using Xunit;

namespace GarviDor.Tests
{
    // the month's calendar (CalendarView) built by CalendarService and the CalendarGraph template from the local schedules.
    public class CalendarJobTests
    {
        /// <summary>Today on the device (TZ Asia/Tokyo).</summary>
        internal static DateTime Today => TimeZoneInfo.ConvertTime(DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById("Asia/Tokyo")).Date;

        internal static string Slash(DateTime day) => day.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);

        /// <summary>Device script: signs in with the token to an account whose child いちろう (3 years 4 months old) has the dose
        /// 日本脳炎 1期 3回 planned on the given day, as the vaccine-schedule pages record it; ends on MainView, synced.</summary>
        internal static string SignInWithPlannedDose(DeviceRun run, string token, DateTime dose, string zip = "3870000")
        {
            var born = Today.AddMonths(-40);
            DataSyncJobTests.GoogleAccount(run, token, "[{\"Name\":\"いちろう\",\"BirthYear\":\"" + born.Year + "\",\"BirthMonth\":\"" + born.Month +
                "\",\"BirthDay\":\"" + born.Day + "\",\"Sex\":0}]", zip);
            using (var http = new HttpClient())
            {
                http.PostAsync(run.ApiUrl + "admin/vaccination?child=" + Uri.EscapeDataString("いちろう") + "&vaccine=V007&phase=1&step=3&scheduled=" +
                    dose.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), null).Result.EnsureSuccessStatusCode();
            }
            return DataSyncJobTests.SignIn(token);
        }

        [Theory]
        [InlineData("BribeVio")]
        [InlineData("ElvoRa")]
        public void TheMonthShowsThePlannedDoseOnItsDayAndPickingItOpensThatDay(string head)
        {
            using (var run = new DeviceRun())
            {
                var dose = Today.AddDays(4);
                var pick = "link calendarWebView file:///android_asset/Html/Valsato_APP?date=" + Slash(dose);
                var output = run.Play(head, SignInWithPlannedDose(run, "g-calendar", dose) + "tap MainMenu\ntap カレンダー\npage calendarWebView\n" + pick + "\n");

                Assert.DoesNotContain("#vaccineSchedulerLoginButton", SignUp.After(output, "tap カレンダー"));
                Assert.Matches("title: \"[^\"]*予[^\"]*\",start: \"" + dose.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "\"", SignUp.After(output, "page calendarWebView"));
                var day = SignUp.After(output, pick);
                Assert.Contains("Activity: GarviDor.Droid.Views.LGDailyScheduleView", day);
                Assert.Contains("#actionBarTitle \"" + dose.ToString("yyyy年MM月dd日") + "\"", day);
                Assert.Contains("#txtDetailVaccineName \"日本脳炎", day);
            }
        }

        [Fact]
        public void MarkersGroupOneLetterPerItemByDayAndSkipUnplannedVaccinesAndGeneralCheckUps()
        {
            using (var db = new ScheduleDb())
            {
                db.Add("2027/01/10", 0, 1);     // vaccination planned
                db.Add("2027/01/10", 1);        // event
                db.Add("2027/01/12", 0, 0, 0);  // vaccination period only (時期日)
                db.Add("2027/01/12", 3, 0, 0);  // general infant check-up
                db.Add("2027/01/15", 2);        // local government's check-up
                db.Add("2027/01/20", 5, 0, 3);  // memo

                var events = new CalendarService(db.Factory).GraphData().EventList;

                Assert.Equal("[{title: \"予イ\",start: \"2027-01-10\"},{title: \"診\",start: \"2027-01-15\"},{title: \"メ\",start: \"2027-01-20\"}]", events);
            }
        }
    }
}
