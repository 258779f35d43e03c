/*
 * Drives the app's start end to end on a device run for each head. It also checks in-process the
 * two rules the splash uses: comparing versions, and stamping, migrating or reporting the stored
 * DBVersion setting. SignUp and ServeAppVersion are internal scripts and server helpers that other
 * test classes can share. RecordingErrors captures what the splash view model reports.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using Acr.Settings;
using GarviDor.Core.Error;
using GarviDor.Core.Services;
using GarviDor.Core.ViewModels;
using MvvmCross;
using MvvmCross.Plugins.Sqlite;
using Xunit;

namespace GarviDor.Tests
{
    // launcher -> Setup -> SplashView -> database, version check, notices -> first screen.
    public class StartJobTests
    {
        /// <summary>A guest account with a profile only (no children), from the first screen to MainView.</summary>
        internal static string SignUp(string zip) =>
            "tap OpenLoginNewAccount\ntype LoginProfileInputViewNickNameEditText はなこ\n" +
            "type LoginProfileInputViewPostcodeEditText " + zip + "\ntap LoginProfileInputViewBirthdayTextView\ntap OK\n" +
            "tap LoginProfileInputViewConfirmButton\ntap SkipPage\ntap SkipPage\nwait 3\ntap LoginProfileGenreButton\n";

        /// <summary>The app's local database on the device of a run.</summary>
        internal static void ServeAppVersion(DeviceRun run, string version)
        {
            // .Result blocks until the server answers, and EnsureSuccessStatusCode throws on a
            // non-success reply, so a failed setup fails the test here.
            using (var http = new HttpClient()) http.PostAsync(run.ApiUrl + "admin/version?version=" + version, null).Result.EnsureSuccessStatusCode();
        }

        [Theory]
        [InlineData("BribeVio")]
        [InlineData("ElvoRa")]
        public void FreshInstallStartsOnLoginConfirmationThenSignedInOnMainViewAndAsksForNewerVersion(string head)
        {
            using (var run = new DeviceRun())
            {
                var screen = run.Play(head, "screen\n");
                Assert.Contains("Activity: GarviDor.Droid.Views.LoginConfirmView", screen);
                // Before any sign-up, the device database already holds two notices.
                using (var db = DataSyncJobTests.DeviceDb(run, head)) Assert.Equal(2, db.ExecuteScalar<int>("select count(*) from Notice"));

                run.Play(head, SignUp("3870000") + "tap WebView_CloseButton\n");
                // Output echoes each command as "> command", which is why the asserts below split
                // on those markers. The code AB12 and item 77 must show up in the URLs opened
                // after the launch and after the notification.
                screen = run.Play(head, "close\nlaunch VIEW {\"code\":\"AB12\"}\nclose\n" +
                    "push {\"message\":\"m\",\"pushType\":\"1\",\"itemID\":\"77\",\"PushDeliveryID\":\"P1\"}\nnotification 1\n");
                Assert.Contains("stack: MainView\nActivity: GarviDor.Droid.Views.MainView", screen.Split("> close")[0]);
                Assert.Contains("url=https://www.portal.example/sharingmessenger/receive/AB12", screen.Split("> launch")[1]);
                Assert.Contains("url=https://www.service.example/localnews/article/77", screen.Split("> notification 1")[1]);

                // Serving a newer version makes the next start stop on SplashView with a dialog
                // that cannot be dismissed. The step to the store appears only after OK is tapped.
                ServeAppVersion(run, "1.0.1");
                screen = run.Play(head, "tap OK\n");
                Assert.Contains("stack: SplashView\nActivity: GarviDor.Droid.Views.SplashView", screen);
                Assert.Contains("Dialog: \"バージョンアップのお願い\" (not cancelable)", screen);
                Assert.Contains("Outside the app: android.intent.action.VIEW https://play.google.com/", screen.Split("> tap OK")[1]);
            }
        }

        [Theory]
        [InlineData("1.0.0", "1.0.1", true)]
        [InlineData("1.9.0", "1.10.0", true)]
        [InlineData("1.2", "1.2.1", true)]
        [InlineData("1.2.0", "1.2", false)]
        [InlineData("1.2.1", "1.2", false)]
        [InlineData("2.0.0", "1.9.9", false)]
        [InlineData("1.0.0", "1.0.0", false)]
        [InlineData("1.0.0", "-1.0", false)]
        public void UpdateIsNeededOnlyWhenTheServedVersionIsNewer(string local, string served, bool needed)
        {
            // The object is created without its constructor, so no services are needed. The cases
            // hold only while IsNeedUpdate uses nothing but its two arguments.
            var splash = RuntimeHelpers.GetUninitializedObject(typeof(SplashViewModel));
            var isNeedUpdate = typeof(SplashViewModel).GetMethod("IsNeedUpdate", BindingFlags.NonPublic | BindingFlags.Instance);
            // The cases show parts are compared as numbers (1.9.0 is older than 1.10.0), a missing
            // part counts as zero (1.2 equals 1.2.0), and "-1.0" never counts as newer.
            Assert.Equal(needed, (bool)isNeedUpdate.Invoke(splash, new object[] { local, served }));
        }

        [Theory]
        [InlineData(null, false, "102", null)]
        [InlineData("100", true, "102", null)]
        [InlineData("abc", true, "abc", "初期データの登録に失敗しました。アプリを再起動することをおすすめします。")]
        public void DatabaseVersionIsStampedOrMigratedAndABadOneReportsTheErrorAndGoesOn(string stored, bool existing, string after, string error)
        {
            // Each case gets a new folder and a cleared settings file, so a null stored value
            // means no DBVersion at all.
            var dir = Directory.CreateTempSubdirectory("garvidor-start").FullName;
            MvxSqliteConnectionFactory.BasePath = dir;
            Settings.Local.FilePath = Path.Combine(dir, "settings.json");
            Settings.Local.Clear();
            if (stored != null) Settings.Local.Set("DBVersion", stored);
            var factory = new MvxSqliteConnectionFactory();
            if (existing) new DatabaseService(factory).InitializeDatabase();
            // The handler is registered after StartCore, so a handler that call may register does
            // not replace the recorder.
            QRScanJobTests.StartCore();
            var errors = new RecordingErrors();
            Mvx.IoCProvider.RegisterSingleton<IErrorHandler>(errors);
            var splash = new SplashViewModel(new DatabaseService(factory), Answers<IDataSyncService>.Make(), Answers<IScheduleService>.Make(),
                Mvx.IoCProvider.Resolve<MvvmCross.Plugins.Messenger.IMvxMessenger>());

            splash.InitializeDatabase();

            // With no stored version the setting is stamped "102", and "100" over an existing
            // schema is migrated to it. "abc" is left as it is: one initialise error is reported
            // and InitializeDatabase returns instead of throwing.
            Assert.Equal(after, Settings.Local.Get<string>("DBVersion"));
            Assert.Equal(error == null ? new string[0] : new[] { error }, errors.Messages);
            // The temp folder is not deleted here.
            MvxSqliteConnectionFactory.BasePath = null;
        }

        /// <summary>
        /// Both handlers add to one list, so the order of messages is kept but the asserts cannot
        /// tell which handler ran.
        /// </summary>
        internal sealed class RecordingErrors : IErrorHandler
        {
            public List<string> Messages { get; } = new List<string>();
            public void HandleInitializeError(string message) => Messages.Add(message);
            public void HandleGeneralError(string message) => Messages.Add(message);
        }
    }
}
