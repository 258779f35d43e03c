/*
 * Checks the in-app web page in two ways. A device run signs up with a child, opens the side
 * menu's page and feeds it a mailto link, a PDF-export link and a list link. In-process calls test
 * the mail-link parser and the rule for dashboard links. SignUp, OpenLGWebView and SignUpWithChild
 * are internal scripts that other tests can reuse.
 */
using System.Linq;
using GarviDor.Droid.Utils;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GarviDor.Tests
{
    // LGWebView opened from the menu loads its URL; CommonWebViewClient and the view handle the app's own links.
    public class WebPageJobTests
    {
        /// <summary>A new account (guest, zip 3870000) with one born child, ending on MainView (the registration
        /// call may outlast the device's settle, hence the wait).</summary>
        internal const string SignUp =
            "tap OpenLoginNewAccount\n" +
            "type LoginProfileInputViewNickNameEditText はなこ\n" +
            "type LoginProfileInputViewPostcodeEditText 3870000\n" +
            "tap LoginProfileInputViewBirthdayTextView\ntype datePicker 1990-05-10\ntap OK\n" +
            "tap LoginProfileInputViewConfirmButton\n" +
            "tap OpenChildRegisterView\n" +
            "type childRegisterNameEditText いちろう\ncheck childRegisterGenderBoyRadioButton\n" +
            "tap childRegisterInputViewBirthdayTextView\ntype datePicker 2024-04-02\ntap OK\n" +
            "tap OpenIDView\ntap SkipPage\nwait 3\n" +
            "select listview_genre_select 1\ntap LoginProfileGenreButton\ntap WebView_CloseButton\n";

        /// <summary>After the splash (a signed-in start shows the local government's splash image for 2 s), the side
        /// menu's 子どもの救急相談 entry: an LGWebView.</summary>
        internal const string OpenLGWebView = "wait 3\ntap MainMenu\nselect MenuViewListView 5\n";

        /// <summary>Signs up on the head and answers the id the server gave the child.</summary>
        internal static string SignUpWithChild(DeviceRun run, string head)
        {
            run.Play(head, SignUp);
            // Single throws unless the server holds exactly one child across all accounts. Its id
            // is returned because the links below carry it in their paths.
            return (string)JObject.Parse(run.ServerState())["Accounts"].SelectMany(a => a["Children"]).Single()["ChildId"];
        }

        [Theory]
        [InlineData("BribeVio", true)]
        [InlineData("ElvoRa", false)]
        public void MenuPageLoadsAndHandlesMailPdfAndCloseLinks(string head, bool pdfExportEnabled)
        {
            using (var run = new DeviceRun())
            {
                var childId = SignUpWithChild(run, head);
                // "back" returns from the mail app before the export and list links are fed to the
                // same page.
                var screen = run.Play(head, OpenLGWebView +
                    "link CommonWebView_WebView mailto:health@city.example?subject=Hello%20there&body=Line1%0ALine2\n" +
                    "back\n" +
                    "link CommonWebView_WebView https://www.handbook.example/VaccinationRecord/ExportTheFile/" + childId + "\n" +
                    "link CommonWebView_WebView https://www.handbook.example/mh/list/" + childId + "?isBack=True\n");

                Assert.Contains("stack: MainView > LGWebView", screen);
                Assert.Contains("url=https://www.service.example/UsefulInfo/EmergencyConsultation", screen);
                // The subject arrives percent-decoded. The output shows the body's newline escaped
                // as \n.
                Assert.Contains("Outside the app: android.intent.action.SENDTO mailto: EMAIL=health@city.example SUBJECT=Hello there TEXT=Line1\\nLine2", screen);
                // Asserted as a bool both ways: BribeVio must download the PDF, and ElvoRa must
                // not.
                Assert.Equal(pdfExportEnabled, screen.Contains("Downloads: \"Immunization_Record_Export.pdf\" https://www.handbook.example/VaccinationRecord/ExportTheFile/" + childId));
                // Only the output after the isBack=True link is checked, and by then the stack is
                // back to MainView alone.
                Assert.Contains("stack: MainView\n", screen.Split("?isBack=True\n").Last());
            }
        }

        [Theory]
        [InlineData("mailto:a@city.example?subject=Hello%20there&body=Line1%0ALine2", "a@city.example", "Hello there", "Line1\nLine2")]
        [InlineData("mailto:a@city.example?subject=Only", "a@city.example", "Only", "")]
        public void MailLinkGivesAddressSubjectAndBody(string url, string address, string subject, string body)
        {
            // Trace: "Hello%20there" decodes to "Hello there" and %0A to a newline. When there is
            // no body parameter, the body is empty.
            AESUtils.FetchEmailFromUrl(url, out var a, out var s, out var b);

            Assert.Equal(new[] { address, subject, body }, new[] { a, s, b });
        }

        [Theory]
        [InlineData("https://www.handbook.example/", true)]
        [InlineData("https://www.handbook.example/Home/Index", true)]
        [InlineData("https://www.handbook.example/infantdashboard/index/c1", true)]
        [InlineData("https://www.handbook.example/fetusdashboard/index/f1", true)]
        [InlineData("https://www.handbook.example/fetusdashboard/index?childID=c1", false)]
        [InlineData("https://www.handbook.example/home/index?x=1", false)]
        [InlineData("https://www.handbook.example/mh/list/c1", false)]
        public void DashboardLinksLeadBackToMainView(string url, bool toMain)
        {
            // The core is started first so the view model below can be built outside the device.
            QRScanJobTests.StartCore();

            // Cases: the root, Home/Index and a dashboard with the id in its path lead back to
            // MainView. The same dashboard with the id in a query string, any other query, and the
            // list page do not.
            Assert.Equal(toMain, QRScanJobTests.NewLGWebViewModel().ShouldGotoMainView(url));
        }
    }
}
