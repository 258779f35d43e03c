/*
 * Drives simulated devices with push lines carrying JSON payloads, then checks the output after
 * each step with SignUp.After and the fake server's recorded state. A PushDeliveryID in the server
 * state is how a reported read is detected. The badge test reads each account's total from the
 * server's admin/badge endpoint and replays a zero badge and then that total.
 */
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Xunit;

namespace GarviDor.Tests
{
    // remote pushes (FCMPushHandlerService, RemotePushClickReceiver, MainView/MainViewModel) and the app badge.
    public class PushJobTests
    {
        /// <summary>
        /// A pushType 1 payload whose itemID must end up at the end of the opened article url.
        /// </summary>
        private const string CityNews = "push {\"message\":\"予防接種の予約方法が変わります\",\"pushType\":\"1\",\"itemID\":\"N20218-2\",\"PushDeliveryID\":\"N20218-2\"}\n";

        [Theory]
        [InlineData("BribeVio")]
        [InlineData("ElvoRa")]
        public void TappedPushOpensItsItemAndReportsTheReadThenBadgeFollowsServer(string head)
        {
            using (var run = new DeviceRun())
            {
                // "notification 1" taps the first shown notification, and "wait 5" leaves time for
                // the page load and the read report.
                var output = run.Play(head, SignUp.GuestWithChild() + "close\n" + CityNews + "notification 1\nwait 5\n");

                Assert.Contains("\" 予防接種の予約方法が変わります\n", SignUp.After(output, "push"));
                Assert.Contains("#MainWebView url=https://www.service.example/localnews/article/N20218-2", SignUp.After(output, "wait 5"));
                Assert.Contains("\"PushDeliveryID\":\"N20218-2\"", run.ServerState());

                // Single requires exactly one total on the server, and its value becomes the badge
                // to push.
                var total = Assert.Single(BadgeTotals(run)).Value;
                var badge = run.Play(head, "close\npush {\"badge\":\"0\"}\npush {\"badge\":\"" + total + "\"}\n");
                // A zero badge must print no Badge line, while the real total must print it.
                Assert.DoesNotContain("Badge:", SignUp.After(badge, "push {\"badge\":\"0\"}"));
                Assert.Contains("Badge: " + total + "\n", SignUp.After(badge, "push {\"badge\":\"" + total));
            }
        }

        // Dropped: any push while nobody is signed in; a push that should open an item but names none.
        [Theory]
        [InlineData(false, "push {\"message\":\"お知らせ\",\"pushType\":\"0\",\"PushDeliveryID\":\"P1\"}")]
        [InlineData(true, "push {\"message\":\"お知らせ\",\"pushType\":\"1\",\"PushDeliveryID\":\"P1\"}")]
        public void PushesThatShowNothing(bool signedIn, string push)
        {
            using (var run = new DeviceRun())
            {
                var output = run.Play("BribeVio", (signedIn ? SignUp.GuestWithChild() : "") + "close\n" + push + "\n");

                // The first row has nobody signed in. The second is signed in, but the pushType 1
                // payload has no itemID.
                Assert.DoesNotContain("Notifications:", SignUp.After(output, "push"));
            }
        }

        // In the foreground the push is also shown as an alert; its OK reports the read.
        [Fact]
        public void ForegroundPushAlertReportsTheReadOnOk()
        {
            using (var run = new DeviceRun())
            {
                var output = run.Play("BribeVio", SignUp.GuestWithChild() + "push {\"message\":\"お知らせです\",\"pushType\":\"0\",\"PushDeliveryID\":\"P7\"}\ntap OK\nwait 2\n");

                Assert.Contains("message: \"お知らせです\"", SignUp.After(output, "push"));
                Assert.Contains("\"PushDeliveryID\":\"P7\"", run.ServerState());
            }
        }

        private static Dictionary<string, int> BadgeTotals(DeviceRun run)
        {
            // Blocks on the response, whose body deserializes to string keys mapped to integer
            // totals.
            using (var http = new HttpClient())
                return JsonConvert.DeserializeObject<Dictionary<string, int>>(http.GetStringAsync(run.ApiUrl + "admin/badge").Result);
        }
    }
}
