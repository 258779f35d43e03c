/*
 * Covers sign-in with scripted device runs: Google sign-in, signing in again after a reinstall,
 * and sign-out from the menu. Each run is checked against the printed screens, the device database
 * and the server's JSON state. Direct tests call the login view models with fakes built by
 * Answers<T>, a DispatchProxy that returns preset values by member name and records each call.
 * NewLogin starts the Core, points Settings.Local at a new temporary file and registers the dialog
 * fake before it builds a LoginNewAccountViewModel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Acr.Settings;
using GarviDor.Core;
using GarviDor.Core.Enums;
using GarviDor.Core.Http;
using GarviDor.Core.Models.Parameter;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using MvvmCross;
using MvvmCross.Navigation;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GarviDor.Tests
{
    // sign in with an ID: unknown account -> profile -> registered -> MainView; known account -> MainView with its data.
    public class SignInJobTests
    {
        /// <summary>
        /// Child passes -400 here, so the child is always a little over a year old on the day of
        /// the run.
        /// </summary>
        internal static string Day(int days) => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");

        /// <summary>
        /// The birthday is typed here, unlike in SignUp.GuestWithChild, which accepts the picker's
        /// opening date.
        /// </summary>
        internal const string Profile =
            "type LoginProfileInputViewNickNameEditText はなこ\ntype LoginProfileInputViewPostcodeEditText 3870000\n" +
            "tap LoginProfileInputViewBirthdayTextView\ntype datePicker 1990-05-10\ntap OK\ntap LoginProfileInputViewConfirmButton\n";

        /// <summary>
        /// Stops at OpenIDView, so the caller finishes the sign-up with the genre and web view
        /// steps.
        /// </summary>
        internal static string Child(string name) =>
            "tap OpenChildRegisterView\ntype childRegisterNameEditText " + name + "\ncheck childRegisterGenderBoyRadioButton\n" +
            "tap childRegisterInputViewBirthdayTextView\ntype datePicker " + Day(-400) + "\ntap OK\ntap OpenIDView\n";

        /// <summary>A fresh install of the head on the device (its data folder removed).</summary>
        internal static void Reinstall(DeviceRun run, string head) => Directory.Delete(Path.Combine(run.Root, "device-" + head), true);

        [Theory]
        [InlineData("BribeVio")]
        [InlineData("ElvoRa")]
        public void GoogleSignInRegistersAnUnknownAccountAndFindsItAgain(string head)
        {
            using (var run = new DeviceRun())
            {
                // The tell line comes before the button tap. After the profile and child, genre
                // item 1 is chosen.
                var first = run.Play(head, "tap OpenLoginHasAccount\ntell google g-" + head + "\ntap loginNewAccountViewGmailLoginButton\n" +
                    Profile + Child("はると") + "select listview_genre_select 1\ntap LoginProfileGenreButton\ntap WebView_CloseButton\n");

                Assert.Contains("Activity: GarviDor.Droid.Views.NewAccountLoginProfileView", first);
                var home = first.Substring(first.LastIndexOf("> tap WebView_CloseButton", StringComparison.Ordinal));
                Assert.Contains("Activity: GarviDor.Droid.Views.MainView", home);
                Assert.Contains("#HomeViewChildNameTextView \"はると\"", home);
                // Single requires exactly one server account. It must carry the Google link, LG
                // code 20218 and genre 2 alone.
                var account = JObject.Parse(run.ServerState())["Accounts"].Single();
                Assert.Equal("g-" + head, (string)account["Links"]["Google"]);
                Assert.Equal("20218", (string)account["Profile"]["LGCode"]);
                Assert.Equal(new[] { 2 }, account["Genres"].Select(g => (int)g));

                // This deletes only the device folder, so the server account remains for the
                // second run.
                Reinstall(run, head);
                // The first button tap comes before tell google, so it is the cancelled attempt;
                // the second tap signs the same ID in.
                var again = run.Play(head, "tap OpenLoginHasAccount\ntap loginNewAccountViewGmailLoginButton\n" +
                    "tell google g-" + head + "\ntap loginNewAccountViewGmailLoginButton\ntap WebView_CloseButton\n");

                // Cancelled: the picker closes and the login screen stays.
                var cancelled = again.Split("> tap loginNewAccountViewGmailLoginButton")[1];
                // Index [1] of the split is the text between the first and second taps.
                Assert.Contains("stack: LoginConfirmView > LoginNewAccountView\n", cancelled);
                var back = again.Substring(again.LastIndexOf("> tap WebView_CloseButton", StringComparison.Ordinal));
                Assert.Contains("stack: LoginConfirmView > LoginNewAccountView > MainView\n", back);
                Assert.Contains("#HomeViewChildNameTextView \"はると\"", back);
                // A known ID must not create a second account.
                Assert.Single(JObject.Parse(run.ServerState())["Accounts"]);
            }
        }

        // sign-out from the menu wipes the device's data and leaves the last provider's button; the same ID brings the data back.
        [Theory]
        [InlineData("BribeVio")]
        [InlineData("ElvoRa")]
        public void MenuSignOutWipesTheDeviceAndTheSameIdSignsBackIn(string head)
        {
            using (var run = new DeviceRun())
            {
                // Seeds the server with a Google account and one child, whose JSON uses the child
                // request's field names.
                DataSyncJobTests.GoogleAccount(run, "g-out", "[{\"Name\":\"たろう\",\"BirthYear\":\"2025\",\"BirthMonth\":\"1\",\"BirthDay\":\"31\",\"Sex\":0}]");
                var signedOut = run.Play(head, DataSyncJobTests.SignIn("g-out") + "tap MainMenu\ntap ログアウト\n").Split("> tap ログアウト")[1];
                Assert.Contains("Activity: GarviDor.Droid.Views.LoginConfirmView", signedOut);
                Assert.Contains("#loginNewAccountViewGmailLoginButton", signedOut);
                // The device's Child table must be empty after sign-out. The using block closes
                // the connection before the next run.
                using (var db = DataSyncJobTests.DeviceDb(run, head)) Assert.Equal(0, db.Table<GarviDor.Core.Models.Entity.Child>().Count());

                var again = run.Play(head, "tell google g-out\ntap loginNewAccountViewGmailLoginButton\n");
                // Index [0] of the split is the output before the first command: the screen the
                // app starts on.
                Assert.Contains("stack: LoginConfirmView\n", again.Split("> tell")[0]);
                Assert.Contains("#HomeViewChildNameTextView \"たろう\"", again.Split("> tap loginNewAccountViewGmailLoginButton")[1]);
            }
        }

        // OpenIDLogin's routes from the provider login's answer (the known-account sync is played on the device above).
        [Theory]
        [InlineData(LoginTypeEnum.Google, null, false, typeof(NewAccountLoginProfileViewModel), "Google")]
        [InlineData(LoginTypeEnum.Twitter, null, false, typeof(LGWebViewModel), "Twitter")]
        [InlineData(LoginTypeEnum.Microsoft, "u1", true, typeof(AccountExistDialogViewModel), "Microsoft")]
        [InlineData(LoginTypeEnum.Google, "", false, null, "Google")]   // login refused: a message, no screen
        public async Task ProviderLoginAnswerChoosesTheNextScreen(LoginTypeEnum type, string userId, bool fromNewAccount, Type next, string stored)
        {
            // An empty userId stands for a refused login, giving Status false and a null UserID;
            // null or any other value gives Status true.
            var dialogs = Answers<IDialogUtil>.Make();
            var service = Answers<IDataSyncService>.Make(("OpenIDLoginAsync", Task.FromResult(new LoginResponse
            {
                Status = userId != "",
                Message = "NG",
                Data = new LoginDto { UserID = userId == "" ? null : userId, SessionID = "s1", AccessTokenForWEB = "w1" },
            })));
            var vm = NewLogin(service, dialogs);
            // This is set after the view model is built but before the call. Only the Microsoft
            // case sets it to true.
            Settings.Local.Set("IsFromNewAccountKey", fromNewAccount);

            await vm.OpenIDLogin(new LoginRequest { Token = "t1" }, (int)type);

            // SingleOrDefault allows at most one navigation; none gives null, which matches the
            // refused case.
            var shown = MvxNavigationService.ShownRequests.SingleOrDefault();
            Assert.Equal(next, shown?.ViewModelType);
            // A dialog is shown exactly when no screen is; in the refused case it carries the
            // message.
            Assert.Equal(next == null ? 1 : 0, Answers<IDialogUtil>.Of(dialogs).Calls.Count);
            // The provider name is stored in every case, including a refused login.
            Assert.Equal(stored, Settings.Local.Get<string>("OldLoginType"));
            Assert.False(vm.IsConnecting);
        }

        // A provider login call that throws (a network fault) still frees the screen.
        [Fact]
        public async Task AThrowingLoginCallFreesTheScreen()
        {
            // Task.FromException makes the call fault when awaited, not when it is made.
            var vm = NewLogin(Answers<IDataSyncService>.Make(("OpenIDLoginAsync", Task.FromException<LoginResponse>(new InvalidOperationException()))), Answers<IDialogUtil>.Make());

            // The exception must still reach the caller, with IsConnecting reset afterwards.
            await Assert.ThrowsAsync<InvalidOperationException>(() => vm.OpenIDLogin(new LoginRequest { Token = "t1" }, (int)LoginTypeEnum.Google));

            Assert.False(vm.IsConnecting);
        }

        // The web variant (LG codes "14..."): the page posts the profile entered in the app to the portal's form.
        [Fact]
        public void WebProfilePageCarriesTheEnteredProfile()
        {
            QRScanJobTests.StartCore();
            var vm = new LoginProfileWebViewModel(Answers<IDataSyncService>.Make(), Answers<IScheduleService>.Make(),
                Mvx.IoCProvider.Resolve<MvvmCross.Plugins.Messenger.IMvxMessenger>(), Answers<IGAForWebViewService>.Make());

            // The name and address hold &, < and >, so the checks below show they are
            // HTML-encoded. Sex 9 passes through unchanged.
            vm.LoadTemplateView("https://portal.example/Input", "A&B", 9, "2200000", "県<市>", 1990, 3, 5);

            foreach (var part in new[] { "action=\"https://portal.example/Input\"", "name=\"Name\" value=\"A&amp;B\"", "name=\"Sex\" value=\"9\"",
                "name=\"ZipCode\" value=\"2200000\"", "name=\"Address\" value=\"県&lt;市&gt;\"", "name=\"BirthYear\" value=\"1990\"",
                "name=\"BirthMonth\" value=\"3\"", "name=\"BirthDay\" value=\"5\"", "name=\"MailAddress\" value=\"\"", ".submit()" })
                Assert.Contains(part, vm.HtmlString);
        }

        internal static LoginNewAccountViewModel NewLogin(IDataSyncService service, IDialogUtil dialogs)
        {
            QRScanJobTests.StartCore();
            // Each call makes a new temporary folder, so settings written by earlier tests are not
            // read.
            Settings.Local.FilePath = Path.Combine(Directory.CreateTempSubdirectory("garvidor-signin").FullName, "settings.json");
            // The view model gets the dialog fake only from the container. The test inspects that
            // same object afterwards.
            Mvx.IoCProvider.RegisterSingleton<IDialogUtil>(dialogs);
            return new LoginNewAccountViewModel(service, Answers<IScheduleService>.Make(), Answers<ILGCodeService>.Make(),
                Mvx.IoCProvider.Resolve<MvvmCross.Plugins.Messenger.IMvxMessenger>());
        }
    }

    /// <summary>An interface that answers the named members with the given values (others: defaults) and records its calls.</summary>
    public class Answers<T> : DispatchProxy
    {
        /// <summary>
        /// Answers are keyed by method name only, so overloads share one answer, and a property is
        /// reached by its accessor name, such as get_X.
        /// </summary>
        private readonly Dictionary<string, object> _answers = new Dictionary<string, object>();
        public List<string> Calls { get; } = new List<string>();

        /// <summary>
        /// Each answer is returned exactly as given, so it must already have the member's return
        /// type, such as Task.FromResult for an async member.
        /// </summary>
        public static T Make(params (string member, object answer)[] answers)
        {
            // DispatchProxy.Create requires T to be an interface. The object it returns is an
            // Answers<T>, which is why Of can cast it back.
            var proxy = Create<T, Answers<T>>();
            foreach (var (member, answer) in answers) Of(proxy)._answers[member] = answer;
            return proxy;
        }

        public static Answers<T> Of(T proxy) => (Answers<T>)(object)proxy;

        protected override object Invoke(MethodInfo method, object[] args)
        {
            Calls.Add(method.Name + "(" + string.Join(", ", args) + ")");
            if (_answers.TryGetValue(method.Name, out var answer)) return answer;
            // Unanswered members give zero or false for value types and null otherwise, including
            // Task, so awaiting one that was never answered gets null.
            return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
        }
    }
}
