using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GarviDor.Tests
{
    // MainView with HomeView (children, the chosen child's details, records) and HomeWebView for the chosen child.
    public class HomeJobTests
    {
        static int DaysSince(DateTime birthday) => (CalendarJobTests.Today - birthday).Days;

        [Theory]
        [InlineData("BribeVio")]
        [InlineData("ElvoRa")]
        public void HomeShowsTheFirstChildThenTheChosenOneAndItsRecordPage(string head)
        {
            using (var run = new DeviceRun())
            {
                DataSyncJobTests.GoogleAccount(run, "g-home", "[{\"Name\":\"はなみ\",\"BirthYear\":\"2025\",\"BirthMonth\":\"6\",\"BirthDay\":\"15\",\"Sex\":1}," +
                    "{\"Name\":\"いちろう\",\"BirthYear\":\"2022\",\"BirthMonth\":\"4\",\"BirthDay\":\"2\",\"Sex\":0}]");
                var screen = run.Play(head, DataSyncJobTests.SignIn("g-home") + "select HomeViewChildListArea 1\nselect RecordGridView 0\n" +
                    "tap RadioButtonHomeButton\ntap RadioButtonCityInformationsButton\nlink MainWebView https://www.jiimo.biz/reserve/form\n" +
                    "tap RadioButtonDiaryButton\ntap キャンセル\ntap RadioButtonDiaryButton\ntap OK\ntap RadioButtonHomeButton\nselect RecordGridView 0\nback\n");
                var hanami = (string)JObject.Parse(run.ServerState())["Accounts"].Single()["Children"].First(c => (string)c["Name"] == "はなみ")["ChildId"];

                // The list, older child first, and its details.
                var home = screen.Split("> tap WebView_CloseButton")[1].Split("> select")[0];
                Assert.Contains("[TextView] #Name \"いちろう\"", home);
                Assert.Contains("[TextView] #Name \"はなみ\"", home);
                Assert.Contains("#HomeViewChildNameTextView \"いちろう\"", home);
                Assert.Contains("#HomeViewChildIconImageView <ico_boy_l_xxhdpi>", home);
                Assert.Contains("\"生まれてから" + DaysSince(new DateTime(2022, 4, 2)) + "日\"", home);

                var chosen = screen.Split("> select HomeViewChildListArea 1")[1].Split("> select")[0];
                Assert.Contains("#HomeViewChildNameTextView \"はなみ\"", chosen);
                Assert.Contains("#HomeViewChildIconImageView <ico_girl_l_xxhdpi>", chosen);
                Assert.Contains("\"生まれてから" + DaysSince(new DateTime(2025, 6, 15)) + "日\"", chosen);

                // Its first record item (予防接種管理) opens the web tab on the chosen child's page.
                var web = screen.Split("> select RecordGridView 0")[1];
                Assert.Contains("#MainWebView url=https://records.example/VaccinationManage/List/" + hanami, web);

                // The web tab opened again after home (its fragment kept on the back stack) loads each page; Back returns home.
                Assert.Contains("#MainWebView url=https://www.service.example/top/cityinformations", screen.Split("> tap RadioButtonCityInformationsButton")[1]);
                // On a reservation page the diary tab asks first: cancel stays on the page, OK opens the diary.
                Assert.Contains("#MainWebView url=https://www.jiimo.biz/reserve/form\n", screen.Split("> tap キャンセル")[1]);
                Assert.Contains("#MainWebView url=https://www.service.example/top/diary", screen.Split("> tap OK")[1]);
                Assert.Contains("#MainWebView url=https://records.example/VaccinationManage/List/" + hanami, screen.Split("> select RecordGridView 0")[2]);
                Assert.Contains("#HomeViewRootLayout", screen.Split("> back")[1]);
                Assert.DoesNotContain("!!", screen);
            }
        }
    }
}
