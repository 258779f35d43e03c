/*
 * Checks account linking in two ways. The device theory plays scripts on each head: a guest backs
 * up with a Google ID, the app is reinstalled and signed in with that ID, Facebook is linked and
 * unlinked, and a second guest is refused the taken Google ID. The other two theories skip the
 * device, build a view model over a faked IDataSyncService whose IDCooperationAsync answers a
 * fixed status and message, and check settings, navigation and dialogs after IDCooperation. Both
 * of those go through NewVm, which must run before any setting is written, since it moves the
 * settings to a fresh file.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.Settings;
using GarviDor.Core.Enums;
using GarviDor.Core.Http;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using MvvmCross;
using MvvmCross.Navigation;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GarviDor.Tests
{
    // a guest backs up by linking an ID; the linked IDs listed, linked and unlinked; an ID another account holds.
    public class AccountLinkJobTests
    {
        /// <summary>
        /// Starts the new-account flow, then runs the profile steps shared with SignInJobTests; a
        /// child name and CreateGuest are appended by the caller.
        /// </summary>
        const string Guest = "tap OpenLoginNewAccount\n" + SignInJobTests.Profile;
        /// <summary>
        /// Opens the settings page from the main menu; each use is followed by the settings item to
        /// open.
        /// </summary>
        const string Menu = "tap MainMenu\ntap 設定\n";
        // The guest is made by a task the screen doesn't await, and the list of links is refreshed off the UI thread: waits let them end.
        const string CreateGuest = "tap SkipPage\nwait 2\ntap LoginProfileGenreButton\n";

        /// <summary>
        /// Each head gets its own DeviceRun, so server and device data never carry over between the
        /// two cases.
        /// </summary>
        [Theory]
        [InlineData("BribeVio")]
        [InlineData("ElvoRa")]
        public void GuestBacksUpWithGoogleAndLinksAndUnlinksFacebook(string head)
        {
            using (var run = new DeviceRun())
            {
                // One Play call covers creating the guest and backing it up, so everything
                // afterwards is read from its output text.
                var backup = run.Play(head, Guest + SignInJobTests.Child("はると") + CreateGuest +
                    "tap WebView_CloseButton\n" + Menu + "tap バックアップ設定\ntell google g-" + head + "\ntap UseGmailLogin\n");
                // Split(...)[1] keeps the screen text after the first "> tap UseGmailLogin" up to
                // any later one, so the dialog is matched to that tap only.
                Assert.Contains("#CooperationDialogTitle \"バックアップ設定が完了しました\"", backup.Split("> tap UseGmailLogin")[1]);
                // Single() also asserts that the server holds exactly one account: the backup gave
                // the guest a Google login and did not make a second account.
                var account = JObject.Parse(run.ServerState())["Accounts"].Single();
                Assert.Equal("Google", (string)account["LoginProvider"]);

                // Reinstall comes from SignInJobTests; the sign-in below then has to find the
                // account through the Google token alone.
                SignInJobTests.Reinstall(run, head);
                var links = run.Play(head, "tap OpenLoginHasAccount\ntell google g-" + head + "\ntap loginNewAccountViewGmailLoginButton\n" +
                    "tap WebView_CloseButton\n" + Menu + "tap アカウント連携\ntap open\ntell facebook f-" + head + "\ntap FirstButton\nwait 1\n" +
                    "tap CloseDialog\ntap FirstButton\ntap DeleteCooperation\nwait 1\n");
                Assert.Contains("#HomeViewChildNameTextView \"はると\"", links.Split("> tap WebView_CloseButton")[1]);
                Assert.Contains("#LoginInAccountText \"Gmail\"", links);
                // "> wait 1" appears twice, so [1] is the screen after the link and, on the next
                // line, [2] is the screen after DeleteCooperation.
                Assert.Contains("#FirstButtonText \"Facebook連携済み\"", links.Split("> wait 1")[1]);
                Assert.Contains("#FirstButtonText \"Facebookと連携する\"", links.Split("> wait 1")[2]);
                // Only the property names of Links are compared: after the unlink, the server
                // keeps Google and no Facebook entry.
                Assert.Equal(new[] { "Google" }, ((JObject)JObject.Parse(run.ServerState())["Accounts"].Single()["Links"]).Properties().Select(p => p.Name));

                // Another guest: Google g- is taken (backup refused), Facebook works; then linking g- is refused as in use.
                SignInJobTests.Reinstall(run, head);
                // A new guest on the same server, with the Google token from the first part still
                // told to the device.
                var taken = run.Play(head, Guest + "tap SkipPage\n" + CreateGuest + "tap WebView_CloseButton\n" +
                    Menu + "tap バックアップ設定\ntell google g-" + head + "\ntap UseGmailLogin\ntap CloseDialog\ntell facebook f2-" + head + "\ntap UseFacebookLogin\n" +
                    "tap CloseDialog\n" + Menu + "tap アカウント連携\ntap open\ntap FirstButton\n");
                // The refused Google backup is shown by the account-exists screen, not a message.
                Assert.Contains("Activity: GarviDor.Droid.Views.AccountExistDialogView", taken.Split("> tap UseGmailLogin")[1]);
                Assert.Contains("既に利用中のアカウントのため", taken.Split("> tap open")[1]);
                // Two accounts: the first one and the second guest, backed up with Facebook.
                Assert.Equal(2, JObject.Parse(run.ServerState())["Accounts"].Count());
            }
        }

        // A guest's backup: linked -> that login type and no guest key; an ID in use -> the account-exists screen; else a message.
        [Theory]
        [InlineData(true, null, LoginTypeEnum.Facebook, "Facebook", typeof(MainViewModel), 0)]
        [InlineData(false, "UnavailableID", LoginTypeEnum.Google, "Guest", typeof(AccountExistDialogViewModel), 0)]
        [InlineData(false, "NG", LoginTypeEnum.Google, "Guest", null, 1)]
        public async Task GuestBackupOutcomeSetsTheLoginType(bool linked, string message, LoginTypeEnum type, string loginType, Type next, int dialogs)
        {
            // NewVm comes before the Settings.Local.Set calls, because it points the settings at a
            // new file; values set earlier would land in the previous file.
            var dialog = Answers<IDialogUtil>.Make();
            var vm = NewVm<GuestBackupViewModel>(Linking(linked, message), dialog);
            Settings.Local.Set("LoginType", "Guest");
            Settings.Local.Set("CreateGuest_GuestKey", "k1");

            // The return value is the faked Status, passed through.
            Assert.Equal(linked, await vm.IDCooperation(new IDCooperationRequest { Token = "t1" }, type));

            Assert.Equal(loginType, Settings.Local.Get<string>("LoginType"));
            // When linked, OldLoginType takes the new type ("Facebook" in the first row); when
            // refused it stays unset.
            Assert.Equal(linked ? loginType : null, Settings.Local.Get<string>("OldLoginType"));
            Assert.Equal(linked ? null : "k1", Settings.Local.Get<string>("CreateGuest_GuestKey"));
            // ShownRequests holds the navigations made; SingleOrDefault also asserts there is at
            // most one. In the "NG" row nothing is navigated (null) and one dialog is shown
            // instead.
            Assert.Equal(next, MvxNavigationService.ShownRequests.SingleOrDefault()?.ViewModelType);
            Assert.Equal(dialogs, Answers<IDialogUtil>.Of(dialog).Calls.Count);
        }

        // A signed-in account's link: refused IDs get their message (the one for an ID in use, or the server's).
        [Theory]
        [InlineData(true, null, null)]
        [InlineData(false, "UnavailableID", "既に利用中のアカウントのため、連携することができませんでした。")]
        [InlineData(false, "NG", "アカウント連携失敗しました。\r\nNG")]
        public async Task AccountLinkRefusalTellsWhy(bool linked, string message, string shown)
        {
            var dialog = Answers<IDialogUtil>.Make();
            var vm = NewVm<IDLinkSettingViewModel>(Linking(linked, message), dialog);

            Assert.Equal(linked, await vm.IDCooperation(new IDCooperationRequest { Token = "t1" }, LoginTypeEnum.Facebook));

            // At most one dialog call is allowed; SingleOrDefault throws if there are more.
            var call = Answers<IDialogUtil>.Of(dialog).Calls.SingleOrDefault();
            // A dialog appears exactly when an expected text is given, so a successful link shows
            // none.
            Assert.Equal(shown == null, call == null);
            // The recorded call only has to contain the text, e.g. "アカウント連携失敗しました。\r\nNG" where
            // the server's message follows a line break.
            if (shown != null) Assert.Contains(shown, call);
            // IsConnecting is false again after every outcome, success or refusal.
            Assert.False(vm.IsConnecting);
        }

        /// <summary>
        /// The fake answers an already completed task, so IDCooperation does not wait on anything.
        /// </summary>
        static IDataSyncService Linking(bool linked, string message) =>
            Answers<IDataSyncService>.Make(("IDCooperationAsync", Task.FromResult(new IDCooperationResponse { Status = linked, Message = message })));

        /// <summary>
        /// Creates the view model through Activator with four constructor arguments: the given
        /// service, a fresh IScheduleService fake, the messenger from the container, and null.
        /// </summary>
        static T NewVm<T>(IDataSyncService service, IDialogUtil dialog)
        {
            QRScanJobTests.StartCore();
            // A new temp folder on each call, so every case starts from empty settings.
            Settings.Local.FilePath = Path.Combine(Directory.CreateTempSubdirectory("garvidor-link").FullName, "settings.json");
            // Registered after StartCore, so the view model finds this dialog fake in the
            // container.
            Mvx.IoCProvider.RegisterSingleton<IDialogUtil>(dialog);
            return (T)Activator.CreateInstance(typeof(T), service, Answers<IScheduleService>.Make(),
                Mvx.IoCProvider.Resolve<MvvmCross.Plugins.Messenger.IMvxMessenger>(), null);
        }
    }
}
