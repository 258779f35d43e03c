/*
 * Drives the main screen. It keeps the launch parameters from a push or the splash screen, exposes
 * login, child and local-government flags for binding, and opens web pages or other screens for
 * pending actions. Start loads the genre list, which ShouldShowUserGenreView reads later, so Start
 * must run first. GetNewsCount fetches the unread city-news count, sets the count and its paired
 * show and hide flags, and stores the count in local settings. LoadNoticeWebView takes the pending
 * notice from the notice service and decides by its type whether to show it. It sets the URL and
 * child ID for binding, navigates directly unless isIOS is true, and then marks the notice
 * discarded.
 */
using Acr.Settings;
using GarviDor.Core.Enums;
using GarviDor.Core.Extentions;
using GarviDor.Core.Http;
using GarviDor.Core.Manager;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Services;
using GarviDor.ViewModels.Common;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace GarviDor.Core.ViewModels
{
    /// <summary>
    /// Members such as IsLoggedIn, LGCode, CurrentChild, BookShareCode, EventUrl and
    /// _dataSyncService come from the base class; this class adds the main-screen flags, notice
    /// handling and navigation.
    /// </summary>
    public class MainViewModel : BaseMainViewModel
    {
        private INoticeService _noticeService;

        /// <summary>
        /// The same service is also passed to the base constructor; it is kept here as a protected
        /// field so this class and subclasses can call FindAllGenreInfo.
        /// </summary>
        protected ILGCodeService _lGCodeService;

        /// <summary>
        /// Null until Start runs, so anything reading it, such as ShouldShowUserGenreView, must be
        /// called after Start.
        /// </summary>
        private List<GenreInfo> _genreInfo;

        private int _pushType;

        private String _itemId;

        private String _pushId;

        private int _cityNewsCount;

        private bool _shouldShowCityNewsCount;

        /// <summary>
        /// Starts true, the inverse of _shouldShowCityNewsCount, so the news badge is hidden until
        /// GetNewsCount runs; both setters are always called together so the two flags stay
        /// opposite.
        /// </summary>
        private bool _shouldHideCityNewsCount = true;

        private MvxCommand _openLoginConfirmViewCommand;

        private string _noticeWebViewUrl;

        private string _noticeWebViewID;

        public MainViewModel(IDataSyncService dataSyncService,
                            IScheduleService scheduleService,
                            IChildService childService,
                            ILGCodeService lgCodeService,
                            IMvxMessenger messenger,
                            INoticeService noticeService,
                            IGAForWebViewService gAForWebViewService)
            : base(dataSyncService, scheduleService, childService, lgCodeService, messenger, gAForWebViewService)
        {
            _noticeService = noticeService;
            _lGCodeService = lgCodeService;
        }

        /// <summary>
        /// MvvmCross passes navigation parameters here by name; the defaults describe a plain
        /// launch with no push payload.
        /// </summary>
        public void Init(int pushType = 0, string itemId = "", string pushId = "", bool isFromSplash = false)
        {
            this.PushType = pushType;
            this.ItemId = itemId;
            this.PushId = pushId;
            this.IsFromSplash = isFromSplash;
        }

        public void ShowCalendarView()
        {
            ShowViewModel<CalendarViewModel>();
        }

        public override void Start()
        {
            base.Start();

            // Runs after base.Start; the list is then available through GenreInfo and to
            // ShouldShowUserGenreView.
            _genreInfo = _lGCodeService.FindAllGenreInfo();
        }

        /// <summary>
        /// グループ番号のリスト
        /// </summary>
        public List<GenreInfo> GenreInfo
        {
            get { return _genreInfo; }
            set
            {
                // An equal value is ignored; no change notification is raised in either case.
                if (Object.Equals(this._genreInfo, value))
                {
                    return;
                }
                this._genreInfo = value;
            }
        }

        public String ToolBarTitle { get; set; }

        public Boolean IsBorn
        {
            get
            {
                // ChildType : 0:母子手帳を登録 1:出産済み 2:妊娠中
                if (!((int)(ChildType.Baby)).Equals(CurrentChild.ChildType))
                {
                    return false;
                }
                return true;
            }
        }

        public Boolean IsDefaultTitle
        {
            get
            {
                // The default title is used whenever the user is not logged in. A logged-in user
                // gets it only if the stored setting is exactly the string "True", so a missing
                // value gives false.
                return !IsLoggedIn || "True".Equals(Settings.Local.Get<String>(ValsatoDefine.SettingServiceKey_IsDefaultTitle));
            }
        }

        public Boolean IsValtara
        {
            get
            {
                // True only when the current LGCode equals this local-government constant;
                // IsObvolor below works the same way with another constant.
                return LocalGovernmentID.Valtara.Equals(LGCode);
            }
        }

        public Boolean IsObvolor
        {
            get
            {
                return LocalGovernmentID.Obvolor.Equals(LGCode);
            }
        }


        public Boolean IsFromSplash { get; set; }

        /// <summary>
        /// 通知タイプ
        /// </summary>
        public int PushType
        {
            get { return _pushType; }
            set { _pushType = value; }
        }

        /// <summary>
        /// 予定表ID
        /// </summary>
        public String ItemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

        /// <summary>
        /// PushID(rapittid)
        /// </summary>
        public String PushId
        {
            get { return _pushId; }
            set { _pushId = value; }
        }

        public String CityInformationTitle
        {
            // Falls back to a generic region word when CityName is null or empty. For example,
            // with an empty CityName the title becomes 地域の子育て情報.
            get { return (String.IsNullOrEmpty(CityName) ? "地域" : CityName) + "の子育て情報"; }
        }

        public String SeverBookUrl
        {
            // Asks the schedule service again on every read. A null or empty result means nothing
            // is pending, which is what LoadSeverBookSharingView checks.
            get { return _scheduleService.ShouldLoadSeverBookSharing(); }
        }

        /// <summary>
        /// 新着ママトピック読み込み数
        /// </summary>
        public int CityNewsCount
        {
            get { return _cityNewsCount; }
            set
            {
                _cityNewsCount = value;
                this.RaisePropertyChanged(() => CityNewsCount);
            }
        }

        /// <summary>
        /// 新着ママトピック表示可否
        /// </summary>
        public bool ShouldShowCityNewsCount
        {
            get { return _shouldShowCityNewsCount; }
            set
            {
                _shouldShowCityNewsCount = value;
                this.RaisePropertyChanged(() => ShouldShowCityNewsCount);
            }
        }

        /// <summary>
        /// 新着ママトピック非表示可否
        /// </summary>
        public bool ShouldHideCityNewsCount
        {
            get { return _shouldHideCityNewsCount; }
            set
            {
                _shouldHideCityNewsCount = value;
                this.RaisePropertyChanged(() => ShouldHideCityNewsCount);
            }
        }

        /// <summary>
        /// 新着ママトピック表示されている数と読まれていない件数を取得
        /// </summary>
        public async Task<HttpResultEnum> GetNewsCount()
        {
            // Sends the web session ID and access token. The result is used below only when the
            // user is logged in.
            CityNewsResponse response = await this._dataSyncService.GetCityNewsCount(this.SessionIDForWEB, this.AccessTokenForWEB);

            // The badge is shown only when logged in, the status is true and the count is
            // positive. For example, Data = 3 gives count 3, show true and hide false, while Data
            // = 0 or a false status resets the count to 0 and hides the badge.
            if (IsLoggedIn && response.Status && response.Data > 0)
            {
                CityNewsCount = response.Data;
                ShouldShowCityNewsCount = true;
                ShouldHideCityNewsCount = !ShouldShowCityNewsCount;
            }
            else
            {
                // 非表示
                CityNewsCount = 0;
                ShouldShowCityNewsCount = false;
                ShouldHideCityNewsCount = !ShouldShowCityNewsCount;
            }

            // Written in both branches, so a hidden badge stores "0" under this key.
            Settings.Local.Set<String>(ValsatoDefine.SettingServiceKey_CityCount, CityNewsCount.ToString());

            // Returns OK in every case; a failed fetch shows up only as a hidden badge with a
            // stored count of 0.
            return HttpResultEnum.OK;

        }

        public System.Windows.Input.ICommand OpenLoginConfirmViewCommand
        {
            get
            {
                // Created on first access and cached, so bindings always get the same command
                // instance.
                this._openLoginConfirmViewCommand = _openLoginConfirmViewCommand ??
                        new MvxCommand(() =>
                        {
                            this.ShowViewModel<LoginConfirmViewModel>();
                        });
                return this._openLoginConfirmViewCommand;
            }
        }

        public override void ReloadData()
        {
            // The notifications below follow base.ReloadData so that bound views re-read the
            // title, login state and city title from the reloaded data.
            base.ReloadData();
            //タイトル更新
            this.RaisePropertyChanged(() => LGAppTitle);

            //うちの母子手帳読み込み
            this.RaisePropertyChanged(() => IsLoggedIn);

            //自治体情報Title
            this.RaisePropertyChanged(() => CityInformationTitle);
        }

        //ブック共有
        public void LoadBookSharingView()
        {
            // Acts only when a share code is pending and the user is logged in. The code is
            // appended to the share-receive path, the sync manager is marked dirty, and the code
            // is cleared so the page opens only once.
            if (!String.IsNullOrEmpty(this.BookShareCode) && IsLoggedIn)
            {
                // ブック共有確認POST
                this.ShowViewModel<LGWebViewModel>(new LGWebViewModel.PageParam("https://www.childcare-portal.example/sharingmessenger/receive/" + BookShareCode, "ブック共有"));
                DataSyncManager.GetInstance().IsDirty = true;
                BookShareCode = String.Empty;
            }
        }

        //イベント
        public void LoadEventView()
        {
            if (!String.IsNullOrEmpty(this.EventUrl) && IsLoggedIn)
            {
                // EventUrl is unescaped before it is appended; for example, a stored value of
                // a%2Fb becomes a/b in the path. It is then cleared so the page opens once.
                this.ShowViewModel<LGWebViewModel>(new LGWebViewModel.PageParam("https://www.childcare-portal.example/" + Uri.UnescapeDataString(EventUrl), "イベント予約", true));
                DataSyncManager.GetInstance().IsDirty = true;
                EventUrl = String.Empty;
            }
        }

        //ブック共有解除
        public void LoadSeverBookSharingView()
        {
            // SeverBookUrl queries the service on each read, so it is read once into a local and
            // reused.
            String action = SeverBookUrl;
            if (!string.IsNullOrEmpty(action))
            {
                this.ShowViewModel<LGWebViewModel>(new LGWebViewModel.PageParam("https://www.childcare-portal.example/" + action, "ブック共有解除", false, false));
                DataSyncManager.GetInstance().IsDirty = true;
                // Removes the stored path so the same page is not opened again on the next call.
                _scheduleService.DeleteSeverUrl();
            }
        }

        public void LoadElretixCloseConfirmView()
        {
            // Reads a pending path from local settings under this key. After the page opens, the
            // key is overwritten with an empty string, so it opens only once.
            String action = Settings.Local.Get<String>("ElretixCloseComfirm");
            if (!string.IsNullOrEmpty(action))
            {
                this.ShowViewModel<LGWebViewModel>(new LGWebViewModel.PageParam("https://www.childcare-portal.example/" + action, "", true, false));
                DataSyncManager.GetInstance().IsDirty = true;
                Settings.Local.Set<String>("ElretixCloseComfirm", String.Empty);
            }
        }

        /// <summary>
        /// Set by LoadNoticeWebView in every shown case. When isIOS is true no navigation happens,
        /// and these bindable values are the only output besides the return value.
        /// </summary>
        public string NoticeWebViewUrl
        {
            get { return _noticeWebViewUrl; }
            set
            {
                _noticeWebViewUrl = value;
                this.RaisePropertyChanged(() => NoticeWebViewUrl);
            }
        }

        public string NoticeWebViewID
        {
            get { return _noticeWebViewID; }
            set
            {
                _noticeWebViewID = value;
                this.RaisePropertyChanged(() => NoticeWebViewID);
            }
        }

        /// <summary>
        /// 制限中などのお知らせ表示
        /// </summary>
        public bool LoadNoticeWebView(bool isIOS = false)
        {
            // 制限中などのお知らせ表示

            if (this.IsNotLoggedIn)
            {
                // Returns before touching the notice service, so the show-notice flag and the
                // pending notice stay as they are.
                return false;
            }

            Models.Entity.Notice notice = _noticeService.GetNotice();
            bool isShowNoticeWindow = false;

            // The flag is cleared first and set true again only if a notice exists;
            // SetNoticeToDiscard, called below, also sets it true.
            _noticeService.SetIsShowNotice(false);

            if (notice != null)
            {
                _noticeService.SetIsShowNotice(true);


                // 管理画面に登録したURL先のページを表示する。
                //お知らせ開く

                IFileUtil fileUtil = MvvmCross.Platform.Mvx.Resolve<IFileUtil>();

                switch (notice.Type)
                {
                    case (int)NoticeEnum.NeedOneChildCheck:
                        // Shown only if at least one child has ChildType 1; the first such child's
                        // ID goes with the page. Otherwise nothing is shown and false is returned,
                        // but the notice is still discarded below.
                        if (IsExistChild && MainViewChildsList.Exists(x => x.ChildType == 1))
                        {
                            isShowNoticeWindow = true;
                            NoticeWebViewUrl = Path.Combine(fileUtil.NoticeHtmlFolderPath(), notice.ContentPath);
                            NoticeWebViewID = MainViewChildsList.Find(x => x.ChildType == 1).ChildId;
                            //iosと分ける
                            if (!isIOS)
                            {
                                this.ShowViewModel<NoticeWebViewModel>(new NoticeWebViewModel.PageParam(Path.Combine(fileUtil.NoticeHtmlFolderPath(), notice.ContentPath), MainViewChildsList.Find(x => x.ChildType == 1).ChildId));
                            }
                        }
                        break;

                    // Shown with no condition and no child ID.
                    case (int)NoticeEnum.NoCheck:
                        isShowNoticeWindow = true;
                        NoticeWebViewID = string.Empty;
                        NoticeWebViewUrl = Path.Combine(fileUtil.NoticeHtmlFolderPath(), notice.ContentPath);
                        //iosと分ける
                        if (!isIOS)
                        {
                            this.ShowViewModel<NoticeWebViewModel>(new NoticeWebViewModel.PageParam(Path.Combine(fileUtil.NoticeHtmlFolderPath(), notice.ContentPath)));
                        }
                        break;

                    case (int)NoticeEnum.IDCoopeartionCheck:
                        // For the login type compared first, the case does nothing and falls to
                        // the discard below. For guest logins it returns false without discarding,
                        // so the notice stays pending.
                        if (Settings.Local.Get<String>("LoginType") != EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Twitter))
                        {
                            if (Settings.Local.Get<String>("LoginType") == EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Guest))
                            {
                                return false;
                            }

                            // Counts the days since the first member login and since the notice
                            // page was last shown; each defaults to today, which is 0 days, when
                            // unset. The notice shows when either count exceeds 6; for example, a
                            // first login 7 days ago gives 7 > 6.
                            int calFIF = CalculateDateTime(Settings.Local.Get<DateTime>("MemberFirstLoginTimeKey", DateTime.Today));
                            int calHKWP = CalculateDateTime(Settings.Local.Get<DateTime>("KokuchipageShowedTimeKey", DateTime.Today));
                            if (calFIF > 6 || calHKWP > 6)
                            {
                                isShowNoticeWindow = true;
                                NoticeWebViewID = string.Empty;
                                NoticeWebViewUrl = Path.Combine(fileUtil.NoticeHtmlFolderPath(), notice.ContentPath);
                                //iosと分ける
                                if (!isIOS)
                                {
                                    this.ShowViewModel<NoticeWebViewModel>(
                                        new NoticeWebViewModel.PageParam(Path.Combine(fileUtil.NoticeHtmlFolderPath(),
                                                notice.ContentPath)));
                                }
                            }
                            else
                            {
                                // Returns false here without calling SetNoticeToDiscard, so this
                                // notice is checked again on a later call.
                                return isShowNoticeWindow;
                            }
                        }
                        break;
                }
                // Every path that reaches this line discards the notice, whether or not it was
                // shown.
                this.SetNoticeToDiscard(notice);
                return isShowNoticeWindow;
            }
            return false;
        }

        /// <summary>
        /// Sets the show flag true and hands the notice to the service, which is null when no
        /// argument is given.
        /// </summary>
        public void SetNoticeToDiscard(Notice notice = null)
        {
            _noticeService.SetIsShowNotice(true);
            _noticeService.SetNoticeToDiscard(notice);
        }

        /// <summary>
        /// 通知開封する。
        /// </summary>
        /// <param name="pushId"></param>
        public void CollectPushInfoAsync(String pushId)
        {
            // Wraps the single push ID in a one-element list, as the request expects a list of
            // delivery IDs.
            var request = new CollectRemotePushInfoRequest()
            {
                PushDeliveryIDs = new List<string>() { pushId }
            };
            this._dataSyncService.CollectRemotePushInfo(request, this.AccessToken);
        }

        /// <summary>
        /// データ同期
        /// </summary>
        /// <param name="syncType"></param>
        public async Task<HttpResultEnum> ExecuteDataSync(SyncTypeEnum syncType = SyncTypeEnum.ForceSync)
        {
            // ID-cooperation info is fetched and awaited first, so DataSync only starts after it
            // finishes; the sync result is returned to the caller.
            IDCooperationRequest request = new IDCooperationRequest()
            {
                Token = AccessToken
            };
            await this.GetIDCooperationInfoList(request);
            return await DataSync(syncType);
        }

        public async void GotoLoginConfirmView()
        {
            this.ShowViewModel<LoginConfirmViewModel>();
        }

        public void GotoIDLinkSettingView()
        {
            // Guest logins go to the backup settings screen; every other login type goes to the
            // account-link settings screen.
            if (Settings.Local.Get<string>("LoginType") == EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Guest))
            {
                this.ShowViewModel<GuestBackupViewModel>(new GuestBackupViewModel.PageParam("バックアップ設定"));
            }
            else
            {
                this.ShowViewModel<IDLinkSettingViewModel>(new IDLinkSettingViewModel.PageParam("アカウント連携"));
            }
        }

        /// <summary>
        /// アクセス解析用。どの地域ルートに来たかを判定
        /// </summary>
        public void ShouldShowUserGenreView()
        {
            // _genreInfo must already be loaded by Start. The genre-selection screen opens only
            // when at least one genre exists.
            if (_genreInfo.Count > 0)
            {
                this.ShowViewModel<LoginProfileGenreSelectViewModel>();
            }
        }

        /// <summary>
        /// 引数と現在の日付を比較して差を返す
        /// </summary>
        /// <returns></returns>
        public int CalculateDateTime(DateTime dateTime)
        {
            // Gives the whole days from the argument to today: today gives 0, yesterday gives 1,
            // and a future date gives a negative number. A time of day in the argument lowers the
            // count; for example, yesterday at 12:00 gives 0.
            TimeSpan ts1 = DateTime.Today.Subtract(dateTime);
            return ts1.Days;
        }
    }
}
