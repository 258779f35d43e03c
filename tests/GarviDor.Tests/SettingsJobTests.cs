/*
 * Drives the settings and support screens in two ways: scripted device runs, whose printed screens
 * SignUp.After cuts apart so they can be checked as text, and direct calls on Core view models
 * backed by fake platform services. SignUp.GuestWithChild gives each device test the same starting
 * account, and SignUp.Alarms reads the reminder count that a screen reports. The view model tests
 * call Fakes.Register before building a SettingViewModel. RecordingNotifications then lists the
 * reminder calls in the order they happened, so a test can check their sequence as one joined
 * string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GarviDor.Core.Error;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Core.Views;
using Xunit;

namespace GarviDor.Tests
{
    /// <summary>
    /// The new account as a user makes it: a guest with one child born ten weeks ago; ends on MainView.
    /// The wait lets a backend that has just started answer the sign-up calls.
    /// </summary>
    internal static class SignUp
    {
        /// <summary>
        /// This is rebuilt on each call from DateTime.Today, so the typed date moves with the day
        /// of the run. The profile birthday is never typed, so it keeps whatever date the picker
        /// opens with when OK is tapped.
        /// </summary>
        public static string GuestWithChild() =>
            "tap OpenLoginNewAccount\ntype LoginProfileInputViewNickNameEditText はなこ\ntype LoginProfileInputViewPostcodeEditText 3870000\n" +
            "tap LoginProfileInputViewBirthdayTextView\ntap OK\ntap LoginProfileInputViewConfirmButton\ntap OpenChildRegisterView\n" +
            "type childRegisterNameEditText たろう\ncheck childRegisterGenderBoyRadioButton\ntap childRegisterInputViewBirthdayTextView\n" +
            "type datePicker " + DateTime.Today.AddDays(-70).ToString("yyyy-MM-dd") + "\ntap OK\ntap OpenIDView\ntap SkipPage\nwait 5\n" +
            "tap LoginProfileGenreButton\ntap WebView_CloseButton\n";

        /// <summary>The screen printed after the last "> command..." line of a device run.</summary>
        public static string After(string output, string command)
        {
            // The command matches as a prefix, searching from the end. For example, "back" finds
            // the last line that starts "> back", and a command played twice gives its final
            // screen.
            var start = output.LastIndexOf("> " + command, StringComparison.Ordinal);
            Assert.True(start >= 0, "no '" + command + "' in the run");
            var end = output.IndexOf("\n> ", start + 2, StringComparison.Ordinal);
            // The slice runs up to the newline before the next "> " line, or to the end of the
            // output. For example, "> a\nX\n> b" with "a" gives "> a\nX".
            return end < 0 ? output.Substring(start) : output.Substring(start, end - start);
        }

        public static int Alarms(string screen)
        {
            // Only the first "Alarms: N set" in the slice counts. A screen without that line reads
            // as 0, so a missing line and zero alarms look the same.
            var match = Regex.Match(screen, @"Alarms: (\d+) set");
            return match.Success ? int.Parse(match.Groups[1].Value) : 0;
        }
    }

    // settings and support: push settings kept and reminders rescheduled, FAQ, support mail, review popup.
    public class SettingsJobTests
    {
        /// <summary>
        /// The two heads print the FAQ differently. One opens an outside VIEW intent, with http
        /// from the menu and https from the contact page. The other opens the same bundled page
        /// both times.
        /// </summary>
        [Theory]
        [InlineData("BribeVio", "Outside the app: android.intent.action.VIEW http://faq.example/", "Outside the app: android.intent.action.VIEW https://faq.example/")]
        [InlineData("ElvoRa", "url=file:///android_asset/Html/page-faq.html", "url=file:///android_asset/Html/page-faq.html")]
        public void SwitchedOffRemindersStayOffAndSupportOpensFaqAndMail(string head, string faq, string contactFaq)
        {
            using (var run = new DeviceRun())
            {
                // The check line flips the vaccine switch.
                var first = run.Play(head, SignUp.GuestWithChild() + "tap MainMenu\ntap 設定\ntap プッシュ通知\ncheck vaccineNotificationSwitch\nback\n");
                // The count printed right after the flip is compared with the one after back, so
                // the test expects fewer reminders once the settings screen has been left.
                int before = SignUp.Alarms(SignUp.After(first, "check vaccineNotificationSwitch"));
                int after = SignUp.Alarms(SignUp.After(first, "back"));
                Assert.True(after < before, "vaccine reminders were not taken off: " + before + " -> " + after);

                // The same DeviceRun without a reinstall keeps the device's data, so this run can
                // reopen the settings and see that the switch stayed off.
                var second = run.Play(head, "wait 3\ntap MainMenu\ntap 設定\ntap プッシュ通知\nback\nback\ntap MainMenu\ntap お客様サポート\n" +
                    "tap ご利用ガイド\nback\ntap アプリケーションプライバシーポリシー\nback\ntap オープンソースライセンス\nback\n" +
                    "tap よくある質問\nback\ntap お問い合わせ\nlink CommonWebView_WebView mailto:support@maternity-notebook.example?subject=お問い合わせ【母子手帳アプリ】\n" +
                    "back\nlink CommonWebView_WebView faq:\n");
                var settings = SignUp.After(second, "tap プッシュ通知");
                Assert.Contains("#vaccineNotificationSwitch \"予防接種のお知らせ\" (unchecked)", settings);
                // The reminder count must also equal the first run's count after leaving settings.
                Assert.Equal(after, SignUp.Alarms(settings));
                Assert.Contains(faq, SignUp.After(second, "tap よくある質問"));
                // The prefix "link CommonWebView_WebView mailto" picks the mailto link line. Its
                // screen must show the SENDTO intent with the address and subject split out.
                var mail = SignUp.After(second, "link CommonWebView_WebView mailto");
                Assert.Contains("android.intent.action.SENDTO mailto: EMAIL=support@maternity-notebook.example SUBJECT=お問い合わせ【母子手帳アプリ】", mail);
                Assert.DoesNotContain("未ログイン", mail);
                Assert.Contains(contactFaq, SignUp.After(second, "link CommonWebView_WebView faq:"));

                // The guide opens its remote address; the local pages open files bundled in 004's Assets.
                Assert.Contains("url=https://www.handbook-service.example/guide\n", SignUp.After(second, "tap ご利用ガイド"));
                foreach (var page in new[] { "アプリケーションプライバシーポリシー", "オープンソースライセンス" })
                {
                    // If a screen has no file URL, the group is empty and the path names the
                    // Assets folder itself. File.Exists is false for a folder, so the assertion
                    // then fails and names the page.
                    var file = Regex.Match(SignUp.After(second, "tap " + page), "url=file:///android_asset/(\\S+)").Groups[1].Value;
                    // The bundled file is looked up in the Droid project's Assets folder, five
                    // levels above the test output directory.
                    Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, "../../../../../GarviDor.Droid/Assets", file)), page + ": " + file);
                }
            }
        }

        // The review popup comes once the third diary entry is reported by the page, and only once per install.
        [Theory]
        [InlineData("BribeVio")]
        [InlineData("ElvoRa")]
        public void ReviewPopupAfterThirdDiaryOnlyOnce(string head)
        {
            using (var run = new DeviceRun())
            {
                // Following this link in MainWebView is how the run reports one diary entry.
                const string diary = "link MainWebView reviewpopupdiary://\n";
                // The order is: two entries, a screen dump, the third entry, a tap on the popup's
                // button and back, then a fourth entry.
                var output = run.Play(head, SignUp.GuestWithChild() + "tap RadioButtonCityInformationsButton\n" + diary + diary + "screen\n" + diary +
                    "tap SupportButon\nback\n" + diary);

                Assert.DoesNotContain("#SupportButon", SignUp.After(output, "screen"));
                Assert.Contains("Outside the app: android.intent.action.VIEW market://details?id=", SignUp.After(output, "tap SupportButon"));
                // The slice from the last back includes the fourth entry, so a popup shown again
                // there would fail this check.
                Assert.DoesNotContain("#SupportButon", output.Substring(output.LastIndexOf("> back", StringComparison.Ordinal)));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MasterPushSwitchSetsEveryKind(bool on)
        {
            Fakes.Register(new RecordingNotifications());
            // Each kind starts opposite to the master value, so they can only all end equal to it
            // if the setter writes all four.
            var vm = new SettingViewModel(null) { InfantExaminationPushSwitch = !on, PregnancyExaminationPushSwitch = !on, VaccinePushSwitch = !on, EventPushSwitch = !on };

            vm.PushSwitch = on;

            Assert.Equal(new[] { on, on, on, on }, new[] { vm.InfantExaminationPushSwitch, vm.PregnancyExaminationPushSwitch, vm.VaccinePushSwitch, vm.EventPushSwitch });
        }

        // The reminder time picker sends the time picked last, also when its command was read before the pick.
        [Fact]
        public void TimePickerSendsTheTimePickedLast()
        {
            QRScanJobTests.StartCore();
            var messenger = MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.Plugins.Messenger.IMvxMessenger>();
            var sent = new List<DateTime>();
            using (messenger.Subscribe<Core.ViewModels.Messages.EndEditingDateTimeMessange>(m => sent.Add(m.Date)))
            {
                var vm = new DateTimePickerViewModel(messenger) { Time = new TimeSpan(8, 0, 0) };
                // The command is read before Time changes, which checks that it uses Time at
                // execute time, not when it was fetched.
                var send = vm.SendMessageCommand;
                vm.Time = new TimeSpan(21, 30, 0);
                send.Execute(null);
            }
            // Single requires exactly one message from the one Execute. Disposing the token ends
            // the subscription at the close of the using block.
            Assert.Equal(new TimeSpan(21, 30, 0), sent.Single().TimeOfDay);
        }

        // Leaving the settings screen: with push on every reminder is cancelled and the ones the settings allow are set again,
        // and the remote registration renewed; with push off they are only cancelled.
        [Theory]
        [InlineData(true, "CancelLocal,Regist:1,CancelRemote,RegisterRemote")]
        [InlineData(false, "CancelLocal,Regist:0,CancelRemote,RegisterRemote")]
        public void LeavingSettingsReschedulesFromTheSwitches(bool vaccine, string expected)
        {
            using (var db = new ScheduleDb())
            {
                // This is one vaccine row four days ahead, so a reminder three days before it
                // still lies after today. It yields one local reminder with VaccineSwitch on and
                // none with it off.
                db.Add(DateTime.Today.AddDays(4).ToString("yyyy/MM/dd"), (int)Core.Enums.ScheduleCategoryEnum.Vaccine, 1, 1);
                var util = new RecordingNotifications();
                Fakes.Register(util);
                var vm = new SettingViewModel(db.Schedules());

                vm.ReRegistAllNotification(new PushSettingParam { PushTime = "201501010800", VaccineSwitch = vaccine, ThreeDaysBeforeSwitch = true });
                // The order is part of the check: local reminders are cancelled before any are set
                // again, and only then is the remote registration cancelled and renewed.
                Assert.Equal(expected, string.Join(",", util.Calls));

                util.Calls.Clear();
                vm.CancelAllNotification();
                // Cancelling alone records just the two cancels, with no registration.
                Assert.Equal("CancelLocal,CancelRemote", string.Join(",", util.Calls));
            }
        }
    }

    /// <summary>
    /// Records each call by name, in order. The local registration also records the list's count,
    /// or -1 for a null list, so "Regist:0" means an empty list was passed.
    /// </summary>
    internal sealed class RecordingNotifications : INotificationUtil
    {
        public List<string> Calls { get; } = new List<string>();
        public void RegistAllLocalNotification(List<LocalNotificationParam> list) => Calls.Add("Regist:" + (list?.Count ?? -1));
        public void CancelAllLocalNotification() => Calls.Add("CancelLocal");
        public void RegisterRemoteNotification() => Calls.Add("RegisterRemote");
        public void CancelRemoteNotification() => Calls.Add("CancelRemote");
        /// <summary>
        /// Always answers true, and GetLocalNotificationParam always gives a fresh default
        /// PushSettingParam.
        /// </summary>
        public bool GetPushSwitchValue() => true;
        public PushSettingParam GetLocalNotificationParam() => new PushSettingParam();
    }

    /// <summary>What the platform registers for the Core's base view model.</summary>
    internal static class Fakes
    {
        public static void Register(INotificationUtil notifications)
        {
            // Each call registers new singletons, including a new, empty Secrets store.
            MvvmCross.Mvx.IoCProvider.RegisterSingleton<INotificationUtil>(notifications);
            MvvmCross.Mvx.IoCProvider.RegisterSingleton<ISecretDataUtil>(new Secrets());
            MvvmCross.Mvx.IoCProvider.RegisterSingleton<IErrorHandler>(new Errors());
        }

        private sealed class Secrets : ISecretDataUtil
        {
            private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
            public void Set(string keyName, string value) => _values[keyName] = value;
            /// <summary>
            /// A missing key gives null, and removing one does nothing.
            /// </summary>
            public string Get(string keyName) => _values.TryGetValue(keyName, out var v) ? v : null;
            public void Remove(string keyName) => _values.Remove(keyName);
        }

        private sealed class Errors : IErrorHandler
        {
            /// <summary>
            /// Both handlers throw, so any error the Core reports fails the test instead of showing
            /// a message.
            /// </summary>
            public void HandleInitializeError(string message) => throw new InvalidOperationException(message);
            public void HandleGeneralError(string message) => throw new InvalidOperationException(message);
        }
    }
}
