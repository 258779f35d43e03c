/*
 * Covers the start notice taken from the notice package and the list of synced notifications. The
 * device test signs up, opens the notice list twice and selects rows, and checks output slices
 * split on the tap markers and the device's Notice table. The unit tests build a ScheduleDb and
 * drive NoticeDao, NoticeService, DatabaseService.UpdateNotice and the schedule service's
 * notification calls directly. NoticeFiles is registered as IFileUtil so UpdateNotice reads its
 * CSV from the test folder; ImageJobTests reuses it too.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GarviDor.Core.Enums;
using GarviDor.Core.Models.Dao;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Services;
using MvvmCross;
using Xunit;

namespace GarviDor.Tests
{
    // the notice package's current notice opened over MainView; the synced notifications listed in NoticeView with read marks.
    public class NoticeJobTests
    {
        /// <summary>
        /// The row column is the list row opened on the second visit, title is that row's message,
        /// and link is the path it must open. firstLink is the path that list row 1 opens.
        /// </summary>
        [Theory]
        [InlineData("BribeVio", "6420000", 1, "乳幼児健診の日程のお知らせ", "news/11", "news/11")]
        [InlineData("ElvoRa", "3870000", 3, "予防接種の予約方法が変わります", "news/2", "sharingmessenger/receive/20218")]
        public void CurrentNoticeOpensOnceAndTheServersNotificationIsListedThenRead(string head, string zip, int row, string title, string link, string firstLink)
        {
            using (var run = new DeviceRun())
            {
                var screen = run.Play(head, StartJobTests.SignUp(zip) + "tap WebView_CloseButton\n" +
                    "tap HomeViewNoticeButton\nback\ntap HomeViewNoticeButton\nselect NoticeListView " + row + "\nback\nselect NoticeListView 1\n");

                // Everything after the genre button, the last sign-up step, must show the notice
                // page stacked over MainView.
                var notice = screen.Split("> tap LoginProfileGenreButton")[1];
                Assert.Contains("stack: LoginConfirmView > NewAccountLoginProfileView > SelectBabyOrChildView > LoginNewAccountView > MainView > NoticeWebView\n", notice);
                Assert.Contains("/files/notice/html/welcome.html\n", notice);
                // The check covers the whole run, not just one slice.
                Assert.DoesNotContain("closed.html", screen);
                // Index 0 is the output before the first list visit, index 1 the first visit, and
                // index 2 the second.
                var lists = screen.Split("> tap HomeViewNoticeButton");
                Assert.Contains("[TextView] #NoticeViewItemMessage \"" + title + "\"\n", lists[1]);
                // The badge count after backing out of the first visit must be lower than before
                // it. Because NoticeCount returns 0 when no badge shows, a badge that disappears
                // also passes.
                Assert.True(NoticeCount(lists[1].Split("> back")[1]) < NoticeCount(lists[0]));
                Assert.Contains("url=https://www.childcare-portal.example/" + link + "\n", lists[2]);
                // After returning from the opened item, its row is drawn disabled in the last
                // slice of the second visit.
                Assert.Contains("\"" + title + "\" (disabled)", lists[2].Split("> back").Last());
                // The book-share invitation (row 1 where the LG sends one) opens its path on the portal.
                Assert.Contains("url=https://www.childcare-portal.example/" + firstLink + "\n", screen.Split("> select NoticeListView 1").Last());
                using (var db = DataSyncJobTests.DeviceDb(run, head))
                {
                    // Ordered by Id, the first Notice row must have IsNeedShow false after being
                    // shown once, and the second must still be true.
                    Assert.Equal(new[] { false, true }, db.Table<Notice>().OrderBy(x => x.Id).ToList().Select(x => x.IsNeedShow));
                }
            }
        }

        /// <summary>The unread count beside Home's notice button (none shown: 0).</summary>
        private static int NoticeCount(string screen)
        {
            // Matches the button's text line followed, on the next line, by a TextView holding
            // only digits. Only the first match is used.
            var match = Regex.Match(screen, "#HomeViewNoticeButton \"お知らせ\"\n\\s+\\[TextView\\] \"(\\d+)\"");
            return match.Success ? int.Parse(match.Groups[1].Value) : 0;
        }

        /// <summary>
        /// Start and end are day offsets from today, and null becomes an empty date. Windows of
        /// -1..1 and 0..0 include today, as do empty dates, so they show. Past and future windows
        /// don't show, and IsNeedShow false never shows.
        /// </summary>
        [Theory]
        [InlineData(-1, 1, true, true)]
        [InlineData(0, 0, true, true)]
        [InlineData(null, null, true, true)]
        [InlineData(-400, -1, true, false)]
        [InlineData(1, 30, true, false)]
        [InlineData(-1, 1, false, false)]
        public void NoticeShowsWhileTodayIsInItsDatesUntilShown(int? start, int? end, bool needShow, bool shown)
        {
            using (var db = new ScheduleDb())
            {
                new NoticeDao(db.Connection).Insert(new Notice { Id = 1, ContentPath = "a.html", StartDate = Day(start), EndDate = Day(end), IsNeedShow = needShow });
                Assert.Equal(shown, new NoticeService(db.Factory).GetNotice() != null);
            }
        }

        /// <summary>
        /// After the first package's notice is discarded, the same row must stay hidden. A changed
        /// end date or a changed content path must show it again.
        /// </summary>
        [Theory]
        [InlineData("1,a.html,2024/01/01,2099/12/31,0,1", false)]
        [InlineData("1,a.html,2024/01/01,2100/12/31,0,1", true)]
        [InlineData("1,b.html,2024/01/01,2099/12/31,0,1", true)]
        public void NewPackageKeepsAShownNoticeHiddenUnlessItChanged(string next, bool shownAgain)
        {
            using (var db = new ScheduleDb())
            {
                var files = new NoticeFiles(Path.GetDirectoryName(db.Connection.DatabasePath));
                Mvx.IoCProvider.RegisterSingleton<IFileUtil>(files);
                files.WriteCsv("1,a.html,2024/01/01,2099/12/31,0,1");
                new DatabaseService(db.Factory).UpdateNotice();
                var service = new NoticeService(db.Factory);
                // Discarding the current notice is what the second import must respect.
                service.SetNoticeToDiscard(service.GetNotice());

                files.WriteCsv(next);
                new DatabaseService(db.Factory).UpdateNotice();

                Assert.Equal(shownAgain, service.GetNotice() != null);
                // UpdateNotice must delete the CSV once it has imported it.
                Assert.False(File.Exists(files.NoticeCSVFilePath()));
            }
        }

        [Fact]
        public void ListedOperatorNoticeCountsAsReadOnceSeenUnlessItHasNoLink()
        {
            using (var db = new ScheduleDb())
            {
                // Two operator notices go into the same group, one with a LinkURL and one without.
                db.Connection.Insert(new Notification { NotificationId = 11, Title = "健診", Type = (int)NotificationTypeEnum.OperationNotification, LinkURL = "news/11", Date = DateTime.Today });
                db.Connection.Insert(new Notification { NotificationId = 12, Title = "リンクなし", Type = (int)NotificationTypeEnum.OperationNotification, Date = DateTime.Today });
                var schedules = db.Schedules();
                var unread = schedules.GetNotReadCount();

                // The whole group is marked read at once, yet only the linked item may count as
                // read, so the unread total drops by exactly one.
                schedules.SetReadStatu(schedules.GetNotificationList().Single(g => g.Key == "運営からのお知らせ"));

                var group = schedules.GetNotificationList().Single(g => g.Key == "運営からのお知らせ");
                Assert.True(group.Single(x => x.Message == "健診").HaveRead);
                Assert.False(group.Single(x => x.Message == "リンクなし").HaveRead);
                Assert.Equal(unread - 1, schedules.GetNotReadCount());
            }
        }

        /// <summary>
        /// Uses the yyyy/MM/dd format of the CSV rows; null gives an empty field.
        /// </summary>
        private static string Day(int? days) => days == null ? "" : DateTime.Today.AddDays(days.Value).ToString("yyyy/MM/dd");

        /// <summary>The platform's file helpers for a notice package unpacked into a folder.</summary>
        internal sealed class NoticeFiles : IFileUtil
        {
            private readonly string _dir;
            public NoticeFiles(string dir) { _dir = dir; }
            /// <summary>
            /// Creates the notice folder first, then writes the lines with a trailing newline.
            /// </summary>
            public void WriteCsv(string lines) { Directory.CreateDirectory(NoticeFolderPath()); File.WriteAllText(NoticeCSVFilePath(), lines + "\n"); }
            public override string FilePath() => _dir;
            public override StreamReader GetReader(string filePath) => new StreamReader(filePath);
            public override void DeleteFile(string filePath) => File.Delete(filePath);
            /// <summary>
            /// Each member that throws fails the calling test at once if it is reached.
            /// </summary>
            public override string APP_VERSION_FILE_PATH() => throw new NotSupportedException();
            public override string NOTICE_FILE_PATH() => throw new NotSupportedException();
            public override string PLATFORM_NAME() => "android";
            public override ExtractResult ExtractZipFile(string zipFilePath, string extract2Path) => throw new NotSupportedException();
            public override void DeleteDirectory(string directory) => throw new NotSupportedException();
            public override string VersionUpFileName() => throw new NotSupportedException();
            public override string LocalAppVersion() => throw new NotSupportedException();
        }
    }
}
