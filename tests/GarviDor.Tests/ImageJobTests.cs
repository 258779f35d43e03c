/*
 * Checks that a local government's title, logo and splash images are saved into the device's files
 * folder and shown, and how the title image download decides whether to run. The first test drives
 * a simulated device through sign-up, then starts it twice more while the served app version is
 * changed in between, and compares the saved files with the ImageView output. The second test
 * calls DataSyncService.TitleImageCustomize directly. It swaps in a stub download manager that
 * records each requested file name, then waits for the settings and message count that the call
 * produces in the background.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Acr.Settings;
using GarviDor.Core.Enums;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels.Messages;
using MvvmCross;
using MvvmCross.Plugins.Messenger;
using Xunit;

namespace GarviDor.Tests
{
    // the local government's title, logo and splash images downloaded after the sync and shown.
    public class ImageJobTests
    {
        /// <summary>
        /// The customized value is the expected result for the head: true requires all three files
        /// and their ImageViews, and false requires every one of them to be absent.
        /// </summary>
        [Theory]
        [InlineData("BribeVio", true)]
        [InlineData("ElvoRa", false)]
        public void ImagesLandInFilesAndShowInTheHeaderAndOnTheNextStart(string head, bool customized)
        {
            using (var run = new DeviceRun())
            {
                var files = Path.Combine(run.Root, "device-" + head, "files");
                // Splitting on the web view close tap and taking index 1 keeps only the output
                // after sign-up, which is the main screen. If the tap never shows in the output,
                // the index throws.
                var main = run.Play(head, StartJobTests.SignUp("3870000") + "tap WebView_CloseButton\n").Split("> tap WebView_CloseButton")[1];
                // The second start runs while "1.0.1" is served and must show SplashView. The
                // version is then set back to "1.0.0" for the third start, which must land on
                // MainView.
                StartJobTests.ServeAppVersion(run, "1.0.1");
                var splash = run.Play(head, "");
                StartJobTests.ServeAppVersion(run, "1.0.0");
                var next = run.Play(head, "");

                // One flag covers all three names, so a head passes only with every image saved or
                // none.
                foreach (var file in new[] { "TitleImage", "LogoImage", "SplashImage" }) Assert.Equal(customized, File.Exists(Path.Combine(files, file)));
                Assert.Equal(customized, main.Contains("[ImageView] #LGTitleByPriverelLogo <" + Path.Combine(files, "TitleImage") + ">"));
                Assert.Equal(customized, main.Contains("[ImageView] #ValsatoLogo <" + Path.Combine(files, "LogoImage") + ">"));
                Assert.Contains("stack: SplashView\n", splash);
                Assert.Equal(customized, splash.Contains("[ImageView] #splash_image <" + Path.Combine(files, "SplashImage") + ">"));
                Assert.Contains("stack: MainView\n", next);
            }
        }

        /// <summary>
        /// Columns are: the synced url, the default-title flag, the url stored before the call, the
        /// download outcome, the expected target file (null means no download), the setting whose
        /// url is checked (null means unchecked), and the expected IsCommonTitleImage. A
        /// "?common=true" url downloads only when isDefaultTitle is true. A stored url differing
        /// only in letter case skips the download. An empty url downloads nothing.
        /// </summary>
        [Theory]
        [InlineData("http://h/files/title.png", false, "", true, "TitleImage", "SettingServiceKey_TitleImgUrl", "False")]
        [InlineData("http://h/files/title.png?common=true", true, "", true, "TitleImage_Common", "SettingServiceKey_CommonTitleImgUrl", "True")]
        [InlineData("http://h/files/title.png?common=true", false, "", true, null, null, "True")]
        [InlineData("http://h/files/title.png", false, "HTTP://H/FILES/TITLE.PNG", true, null, null, "False")]
        [InlineData("http://h/files/title.png", false, "", false, "TitleImage", "SettingServiceKey_TitleImgUrl", "False")]
        [InlineData("", false, "http://h/files/old.png", true, null, "SettingServiceKey_TitleImgUrl", "")]
        public void TitleImageGoesToItsFileWhenNewAndItsUrlIsKeptOnlyAfterADownload(string url, bool isDefaultTitle, string stored, bool ok,
            string file, string key, string common)
        {
            using (var db = new ScheduleDb())
            {
                var dir = Path.GetDirectoryName(db.Connection.DatabasePath);
                Mvx.IoCProvider.RegisterSingleton<IFileUtil>(new NoticeJobTests.NoticeFiles(dir));
                var downloads = new Downloads(ok);
                Mvx.IoCProvider.RegisterSingleton<IFileDownloadManager>(downloads);
                new PluginLoader().EnsureLoaded();
                int messages = 0;
                // The strong reference keeps the handler alive until the token is disposed.
                // Interlocked is used because the message may be published from another thread.
                var token = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<TitleImageMessage>(m => Interlocked.Increment(ref messages), MvvmCross.Plugin.Messenger.MvxReference.Strong);
                Settings.Local.Set("SettingServiceKey_TitleImgUrl", stored);
                // The old TitleImage file lets the last assert see a deletion. It must survive
                // every non-empty url and be gone for an empty one.
                File.WriteAllText(Path.Combine(dir, "TitleImage"), "old");

                new DataSyncService(db.Factory).TitleImageCustomize(url, isDefaultTitle);

                string fileName;
                // The wait is 5 s when a download is expected but only 300 ms when proving none
                // happens, which bounds the cost of the negative rows.
                Assert.Equal(file != null, downloads.Files.TryTake(out fileName, file != null ? 5000 : 300));
                Assert.Equal(file == null ? null : Path.Combine(dir, file), fileName);
                // Traced for the failing-download row: a file is expected but ok is false, so the
                // url key must end as "". For the empty-url row, no file is expected and the url
                // is "", so the stored old url must be cleared to "".
                var expectedUrl = file == null ? (url == "" ? "" : stored) : (ok ? url : "");
                // Polls because the setting is written after the download task finishes, not
                // during the call.
                if (key != null) Assert.True(SpinWait.SpinUntil(() => Settings.Local.Get<string>(key) == expectedUrl, 5000));
                Assert.Equal(common, Settings.Local.Get<string>("SettingServiceKey_IsCommonTitleImage"));
                // Exactly one TitleImageMessage is expected, and only when a download was
                // requested and succeeded. Otherwise the count must stay at zero.
                Assert.True(SpinWait.SpinUntil(() => messages == (file != null && ok ? 1 : 0), 5000));
                Assert.Equal(url != "", File.Exists(Path.Combine(dir, "TitleImage")));
                token.Dispose();
            }
        }

        /// <summary>
        /// The stub writes no file. It only queues the requested target path, so the test can block
        /// until the path arrives, and it answers OK or CONNECTION_ERROR according to ok.
        /// </summary>
        private sealed class Downloads : IFileDownloadManager
        {
            private readonly bool _ok;
            public BlockingCollection<string> Files { get; } = new BlockingCollection<string>();
            public Downloads(bool ok) { _ok = ok; }
            public Task<FileStateEnum> DownloadFile(string url, string fileName)
            {
                Files.Add(fileName);
                return Task.FromResult(_ok ? FileStateEnum.OK : FileStateEnum.CONNECTION_ERROR);
            }
            public Task<string> GetAppVersion(string url) => Task.FromResult("1.0.0");
        }
    }
}
