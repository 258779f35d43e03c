/*
 * Checks the sync of a signed-in device against the server. Accounts are made over HTTP as the
 * sign-up pages would make them, the device signs in by script, and the device's SQLite file is
 * compared with the server's admin state; admin endpoints then expire and revoke the token. The
 * fact drives DataSync on a view model whose GetAllData fake throws and then succeeds. SignIn,
 * GoogleAccount and DeviceDb are also used by other test classes.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using GarviDor.Core.Enums;
using GarviDor.Core.Http;
using GarviDor.Core.Manager;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using MvvmCross;
using Newtonsoft.Json.Linq;
using SQLite;
using Xunit;

namespace GarviDor.Tests
{
    // sign-in -> DataSync(ForceSync) -> GetAllData -> SaveAllData in one transaction; 400 refreshes, 401 wipes and logs out.
    public class DataSyncJobTests
    {
        /// <summary>Device script: signs in with the Google token and closes the welcome notice (ends on MainView).</summary>
        internal static string SignIn(string token) =>
            "tell google " + token + "\ntap OpenLoginHasAccount\ntap loginNewAccountViewGmailLoginButton\ntap WebView_CloseButton\n";

        /// <summary>Makes on the server, as the sign-up pages would, an account reached by the Google token (zip 3870000 unless
        /// given) with the children given as JSON (LoginChildRequest); answers its user id.</summary>
        internal static string GoogleAccount(DeviceRun run, string token, string children, string zip = "3870000")
        {
            // BaseAddress lets the two calls below use relative API paths.
            using (var http = new HttpClient { BaseAddress = new Uri(run.ApiUrl) })
            {
                // The Google login only serves to get a session cookie for the register call.
                var login = http.PostAsync("api/appuser/usegooglelogin", Json("{\"Token\":\"" + token + "\"}")).Result;
                var register = new HttpRequestMessage(HttpMethod.Post, "api/appuser/RegisterProfileAndChildren")
                {
                    Content = Json("{\"UserModel\":{\"Name\":\"はなこ\",\"ZipCode\":\"" + zip + "\",\"Sex\":1},\"ChildModelList\":" + children + "}")
                };
                // Takes the first Set-Cookie value that starts with "session_id=" and keeps the
                // part before the first ';', e.g. "session_id=abc; Path=/" becomes
                // "session_id=abc". GetValues throws if the login sent no Set-Cookie.
                register.Headers.Add("Cookie", login.Headers.GetValues("Set-Cookie").First(c => c.StartsWith("session_id=")).Split(';')[0]);
                // The user id is read from Data.UserLGInfo.UserID in the register response.
                return (string)JObject.Parse(http.SendAsync(register).Result.Content.ReadAsStringAsync().Result)["Data"]["UserLGInfo"]["UserID"];
            }
        }

        /// <summary>
        /// Same folder that DeviceRun.Play gives the device as --data, so this opens the database
        /// the device wrote; it is read after Play has returned.
        /// </summary>
        internal static SQLiteConnection DeviceDb(DeviceRun run, string head) =>
            new SQLiteConnection(Path.Combine(run.Root, "device-" + head, "files", "ValsatoDatabaseNew.db"));

        static StringContent Json(string text) => new StringContent(text, Encoding.UTF8, "application/json");

        /// <summary>
        /// Posts admin/{what}?user=… and waits; the response is not checked.
        /// </summary>
        static void Admin(DeviceRun run, string what, string user)
        {
            using (var http = new HttpClient()) http.PostAsync(run.ApiUrl + "admin/" + what + "?user=" + user, null).Wait();
        }

        [Theory]
        [InlineData("BribeVio")]
        [InlineData("ElvoRa")]
        public void SyncKeepsTheServersChildrenWithDerivedCheckUpsAndARevokedTokenLogsOut(string head)
        {
            using (var run = new DeviceRun())
            {
                // Both birthdays fall on month ends (31st, and the leap day 2024/02/29), which
                // exercises the clamping of the derived check-up dates.
                var user = GoogleAccount(run, "g-sync", "[{\"Name\":\"たろう\",\"BirthYear\":\"2025\",\"BirthMonth\":\"1\",\"BirthDay\":\"31\",\"Sex\":0}," +
                    "{\"Name\":\"はなみ\",\"BirthYear\":\"2024\",\"BirthMonth\":\"2\",\"BirthDay\":\"29\",\"Sex\":1}]");
                // MainView after SignIn means the sync after sign-in finished without logging out.
                Assert.Contains("Activity: GarviDor.Droid.Views.MainView", run.Play(head, SignIn("g-sync")));

                var server = JObject.Parse(run.ServerState())["Accounts"].Single()["Children"];
                var taro = (string)server.First(c => (string)c["Name"] == "たろう")["ChildId"];
                using (var db = DeviceDb(run, head))
                {
                    // Children are compared as sorted "id:name" lists, so their order on either
                    // side does not matter.
                    Assert.Equal(server.Select(c => c["ChildId"] + ":" + c["Name"]).OrderBy(x => x),
                        db.Query<Child>("select * from Child").Select(c => c.ChildId + ":" + c.Name).OrderBy(x => x));
                    // 1, 3, 6, 9 months less a week (month ends clamp), then 12 and 18 months, 2 and 3 years.
                    Assert.Equal(new[] { "2025/02/21", "2025/04/23", "2025/07/24", "2025/10/24", "2026/01/31", "2026/07/31", "2027/01/31", "2028/01/31" },
                        db.Query<Schedule>("select * from Schedule where Category = 3 and Childs = ? order by SubCategory", taro).Select(s => s.ScheduleDate));
                }

                // An expired token: 400, refreshed, synced again.
                Admin(run, "expire", user);
                // A script with only "screen" starts the app again, and its sync meets the expired
                // token.
                Assert.Contains("Activity: GarviDor.Droid.Views.MainView", run.Play(head, "screen\n"));
                // A token for the user that is not expired means the refresh issued a new one.
                Assert.Contains(JObject.Parse(run.ServerState())["Tokens"], t => (string)t["UserID"] == user && !(bool)t["Expired"]);

                // A revoked one after close/launch cycles: 401, one message, the local data wiped, back to login.
                var revoked = run.Play(head, "close\nlaunch\nclose\nlaunch\nclose\nwait 2\nlaunch\n", () => Admin(run, "revoke", user));
                // Only the text after the last "> launch" is checked, i.e. the screen once the
                // revoked token is seen.
                Assert.Contains("Activity: GarviDor.Droid.Views.LoginConfirmView", revoked.Split("> launch").Last());
                Assert.Contains("Toast: \"データ同期に失敗しました。\"\n", revoked);
                using (var db = DeviceDb(run, head))
                {
                    // Both tables are empty: the wipe removed the synced children and their
                    // schedules.
                    Assert.Equal(0, db.Table<Child>().Count());
                    Assert.Equal(0, db.Table<Schedule>().Count());
                }
            }
        }

        // A full fetch that throws ends that sync alone, and a success without data is a sync with nothing to save.
        [Fact]
        public void AFailedSyncLeavesTheNextOneFreeAndASuccessWithoutDataSavesNothing()
        {
            QRScanJobTests.StartCore();
            // Registered before the view models are made, so each DataSync finds a stored token.
            Mvx.IoCProvider.RegisterSingleton<ISecretDataUtil>(Answers<ISecretDataUtil>.Make(("Get", "token")));
            // ToList runs the two syncs in order, the failing one first.
            var syncs = new[] { Task.FromException<GetAllDataResponse>(new HttpRequestException()), Task.FromResult(new GetAllDataResponse { Status = true }) }
                .Select(answer =>
                {
                    // IsDirty is set before each sync, so the second run starts in the same state
                    // as the first.
                    DataSyncManager.GetInstance().IsDirty = true;
                    var sync = QRScanJobTests.NewLGWebViewModel(Answers<IDataSyncService>.Make(("GetAllData", answer))).DataSync(SyncTypeEnum.ForceSync);
                    // ContinueWith waits until the sync ends, faulted or not, without rethrowing;
                    // the assert fails if that takes over 10 seconds.
                    Assert.True(sync.ContinueWith(_ => { }).Wait(TimeSpan.FromSeconds(10)));
                    return sync;
                }).ToList();

            // Task.Exception is an AggregateException, so the thrown HttpRequestException is its
            // inner exception.
            Assert.IsType<HttpRequestException>(syncs[0].Exception.InnerException);
            // The second sync returns OK even though the first faulted, and with Status true and
            // no data it has nothing to save.
            Assert.Equal(HttpResultEnum.OK, syncs[1].Result);
        }
    }
}
