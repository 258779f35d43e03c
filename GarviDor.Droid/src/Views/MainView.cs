/*
 * Runs the app's main screen, an activity that swaps a native home fragment and a web-view
 * fragment in one container. The tab bar, the toolbar menu, push-notification data and messenger
 * messages all drive it. OnCreate finds the views, wires the tabs and subscriptions, then runs a
 * pending refresh or shows the home view. OnResume replays push data held on the view model and
 * rechecks the guest and backup prompts, and OnDestroy releases the subscriptions.
 * RefreshFragmentAction is a one-shot callback shared by RefreshMainView, ShowHomeView,
 * HomeTabClick, OnResume and OnActivityResult.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using GarviDor.Core.ViewModels;
using Android.Support.V7.Widget;
using Android.Content;
using Android.Graphics.Drawables;
using GarviDor.Core;
using Android.Util;
using Android.Net;
using Android.Runtime;
using GarviDor.Core.Manager;
using GarviDor.Core.ViewModels.Messages;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using GarviDor.Core.Models.Params;
using System.Threading.Tasks;
using GarviDor.Core.Utils;
using GarviDor.Core.Enums;
using Android.Webkit;
using GarviDor.Droid.Utils;
using MvvmCross;
using Android.Gms.Common.Apis;
using ZXing.Net.Mobile.Android;
using File = Java.IO.File;
using Toolbar = Android.Support.V7.Widget.Toolbar;
using Uri = Android.Net.Uri;
using Acr.Settings;
using System.ComponentModel;

namespace GarviDor.Droid.Views
{
    [Android.App.Activity(Theme = "@style/MainViewStyle", Name = "garvidor.droid.views.MainView", MainLauncher = false, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTop, WindowSoftInputMode = SoftInput.AdjustResize)]
    public partial class MainView : MvxFragmentHost
    {
        public View recordButton;//記録ボタン
        public View cityNewsCountView;//自治体からのお知らせに表示する未読件数
        public View layout;//メインビュー全画面
        /// <summary>
        /// Children 1 and 2 are enabled only while logged in (see Reload and InitRadioGroup), and
        /// SwitchTabBar casts the child at an index to RadioButton, so each index used must hold a
        /// radio button.
        /// </summary>
        public RadioGroup tabBar;
        /// <summary>
        /// Receives the web-page title and header state from ShowWebViewHeader.
        /// </summary>
        public MainViewToolbar _toolbarHeader;

        private RadioButton _radioButtonHomeButton;
        private RadioButton _radioButtonCityInformationsButton;
        private RadioButton _radioButtonDiaryButton;

        private CustomProgressDialog ProgressDialog;
        private Toolbar _toolbar;
        private LinearLayout _solneraTabBarLinear;

        /// <summary>
        /// On versions other than KitKat, a chooser result is handed to chromeClient only under
        /// this code.
        /// </summary>
        public static int REQUESTCODE_OTHER = 20001;
        /// <summary>
        /// On KitKat, a result is passed to imageUploadHelper only under this code.
        /// </summary>
        public static int REQUESTCODE_KITKAT = 30001;
        /// <summary>
        /// Passed to OpenViewWithDataSync, for example ShowMenuView from the toolbar menu.
        /// </summary>
        public delegate void OpenView();
        /// <summary>
        /// OnActivityResult reads UploadMsg from this on every version but KitKat without a null
        /// check, so it must be assigned before a chooser result arrives.
        /// </summary>
        public CommonWebChromeClient chromeClient;
        public ImageUploadHelper imageUploadHelper;

        /// <summary>
        /// Created in OnCreate, connected in OnStart, and used for sign-out when a data sync
        /// returns Unauthorized.
        /// </summary>
        private GoogleApiClient mGoogleApiClient;

        /// <summary>
        /// Each handler stays subscribed while its token is held; OnDestroy unsubscribes every
        /// token that is not null.
        /// </summary>
        private MvxSubscriptionToken _dataSyncToken;
        private MvxSubscriptionToken _viewRefreshToken;
        private MvxSubscriptionToken _DataSyncBackGroundToken;
        private MvxSubscriptionToken _titleImageCustomizeToken;
        private MvxSubscriptionToken _iDCooperationNoticeToken;
        /// <summary>
        /// Resolved in the field initializer, so the IoC container must be ready before the
        /// activity is constructed.
        /// </summary>
        private readonly IMvxMessenger _messenger = Mvx.Resolve<IMvxMessenger>();

        /// <summary>
        /// One-shot callback: RefreshMainView arms it, and it runs ShowHomeView and clears itself.
        /// OnActivityResult and ShowHomeView can also clear it.
        /// </summary>
        private event EventHandler RefreshFragmentAction;
        /// <summary>
        /// Intent extra keys read by JumpToVaccineManageView and checked again in OnResume.
        /// </summary>
        public const string CurrentChildId = "garvidor.droid.views.MainView.CurrentChildId";
        public const string ShouldGoBackToCalendar = "garvidor.droid.views.MainView.ShouldGoBackToCalendar";
        public const string JiimoNotificationUrl = "garvidor.droid.views.MainView.JiimoNotificationUrl";
        /// <summary>
        /// Overwritten from each intent passed to JumpToVaccineManageView; while true, OnResume
        /// skips the vaccine jump. Every tab handler resets it to false.
        /// </summary>
        public bool shouldGoBackToCalendar;
        /// <summary>
        /// Set by ShowInfoFromPush to the URL opened from a push, and reset to null by each tab
        /// handler.
        /// </summary>
        public string urlFromPush;

        /// <summary>
        /// Optional; it stays null when nothing is registered, so each call on it uses ?..
        /// </summary>
        private IMainViewDelegate mainViewDelegate;

        /// <summary>
        /// Null when ViewModel is not a MainViewModel; most members here dereference it directly.
        /// </summary>
        public MainViewModel MainViewModel => ViewModel as MainViewModel;

        /// <summary>
        /// The order matters: the layout must be set before PrepareView finds views, and
        /// PrepareView must run before InitRadioGroup and SetSupportActionBar use the fields it
        /// fills.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.MainView);

            if (Mvx.TryResolve(out mainViewDelegate))
            {
                mainViewDelegate.MainView = this;
            }
            PrepareView();
            PrepareProgressDialog();
            InitRadioGroup();
            // The data-sync request published by OpenViewWithDataSync and ShowHomeView is handled
            // by this same activity, on the main thread.
            _DataSyncBackGroundToken = _messenger.SubscribeOnMainThread<DatasyncForBackGroundMessage>(ExecuteDataSync);
            SetSupportActionBar(_toolbar);

            if (RefreshFragmentAction != null)
            {
                RefreshFragmentAction(this, null);
            }
            else
            {
                ShowHomeView();
            }
            mGoogleApiClient = CookieManagerUtil.CreateGoogleApiClient(this);
            // Each ?? subscribes only when no token is held yet, so the same handler is never
            // registered twice on this instance.
            _dataSyncToken = _dataSyncToken ?? _messenger.SubscribeOnMainThread<DataSyncMessage>(Reload);
            //タブバーのリロード用
            _viewRefreshToken = _viewRefreshToken ?? _messenger.SubscribeOnMainThread<GotoMainViewMessage>(RefreshMainView);
            // The title-image handler exists only while this setting is on; when it is off the
            // token stays null, and OnDestroy skips it.
            if (SettingsManager.Settings.TitleImageCustomizeEnabled)
            {
                //タイトル画像のリロード
                _titleImageCustomizeToken = _titleImageCustomizeToken ?? _messenger.SubscribeOnMainThread<TitleImageMessage>(ReloadTitleView);
            }
            //IDの連携の通知バルーンのリロード
            _iDCooperationNoticeToken = _iDCooperationNoticeToken ?? _messenger.SubscribeOnMainThread<IDLinkNoticeMessage>(ShowNoticeWebView);
            RegisterRemoteNotification();

            // Runs once for a logged-in non-guest member and records the first-login date. For a
            // logged-in guest, the else-if branch stores today as the start date that OnResume
            // later counts from before showing the guest dialog.
            if (!Settings.Local.Get("MemberIsFirstLoginKey", false) && Settings.Local.Get<string>("LoginType") != EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Guest) && MainViewModel.IsLoggedIn)
            {
                Settings.Local.Set("MemberFirstLoginTimeKey", DateTime.Today);
                Settings.Local.Set("MemberIsFirstLoginKey", true);
            }
            else if (!Settings.Local.Get("GuestAccountDialogShowedKey", false) && Settings.Local.Get<string>("LoginType") == EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Guest) && MainViewModel.IsLoggedIn)
            {
                Settings.Local.Set("GuestAccountDialogShowedTimeKey", DateTime.Today);
                Settings.Local.Set("GuestAccountDialogShowedKey", true);
            }

            MainViewModel.LoadNoticeWebView(false);
            InitKeyboardToolBar();
            // Returns early below Android O or when logged out.
            CreateNotificationChannel();

            if (SettingsManager.Settings.ShowMainViewTabDivider)
            {
                FindViewById<View>(Resource.Id.MainViewTabDivider).Visibility = ViewStates.Visible;
            }

            // Shown once for the LoginTypeEnum.Twitter login type; the flag is set right after
            // Show, so the dialog does not return even if it is dismissed without linking.
            if (Settings.Local.Get<string>("LoginType") == EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Twitter) && !Settings.Local.Get("IsTwitterDialogShowedKey", false))
            {
                var twitterDialogView = new TwitterAnnounceView(this, "Twitterアカウントでログインを\nご利用のお客様へ", "アカウント連携する", () =>
                {
                    MainViewModel.GotoIDLinkSettingView();
                });

                twitterDialogView.Show();
                Settings.Local.Set("IsTwitterDialogShowedKey", true);
            }

            // One-shot prompt: the flag is cleared as soon as the view model is asked to show the
            // genre view.
            if (Settings.Local.Get("IsShowUserGenreKey", false) && MainViewModel.IsLoggedIn)
            {
                MainViewModel.ShouldShowUserGenreView();
                Settings.Local.Set("IsShowUserGenreKey", false);
            }
        }

        /// <summary>
        /// With LaunchMode SingleTop, a relaunch while this activity is on top arrives here instead
        /// of running OnCreate. Android keeps the Intent property as the original launch intent, so
        /// OnResume's extra check does not see this one.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            //Push通知からの起動の場合
            ProcessNotificationPushType(intent);

            //データを再読み込みさせる
            Reload();
            JumpToVaccineManageView(intent);
        }

        /// <summary>
        /// shouldGoBackToCalendar is always overwritten, defaulting to false. The jump happens only
        /// when a child id is present. With a notification URL such as "a/C1/x" for child "C1", the
        /// request becomes the base address plus "a/{0}/x"; every occurrence of the id is replaced.
        /// </summary>
        private void JumpToVaccineManageView(Intent intent)
        {
            var currentChildId = intent.GetStringExtra(CurrentChildId);
            shouldGoBackToCalendar = intent.GetBooleanExtra(ShouldGoBackToCalendar, false);
            var jiimoNotificationUrl = intent.GetStringExtra(JiimoNotificationUrl);
            if (!string.IsNullOrEmpty(currentChildId))
            {
                ClearRadioButtonCheckedStatus();
                MainViewModel.MainViewSelectedChildId = currentChildId;
                MainViewModel.Request = new UrlRequest(string.IsNullOrEmpty(jiimoNotificationUrl) ? "https://www.service.example/VaccinationManage/List/{0}" : "https://www.service.example/" + jiimoNotificationUrl.Replace(currentChildId, "{0}"));
                ShowHomeWebView("予防接種管理");
            }
        }

        /// <summary>
        /// AutoTracking is off only while base.OnStart runs and is restored right after. The Google
        /// client connects only when it is not already connected.
        /// </summary>
        protected override void OnStart()
        {
            GAManager.AutoTracking = false;
            base.OnStart();
            GAManager.AutoTracking = true;
            if (!mGoogleApiClient.IsConnected)
            {
                mGoogleApiClient.Connect();
            }
        }

        /// <summary>
        /// Runs after OnActivityResult and OnNewIntent in the Android lifecycle, so the refresh and
        /// push state those leave behind is seen here.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            //Push通知からの起動の場合(バックグラウンド起動)
            ProcessNotificationPushTypeFromBackGround();

            // Runs a refresh armed while another screen was in front. OnActivityResult clears it
            // first, so coming back from a file chooser does not reset the container to the home
            // view.
            if (RefreshFragmentAction != null)
            {
                RefreshFragmentAction(this, null);
            }
            MainViewModel.LoadBookSharingView();
            MainViewModel.LoadEventView();
            MainViewModel.GetNewsCount();

            // The extra is removed after one jump, so later resumes of the same intent do not
            // repeat it.
            if (this.Intent.HasExtra(CurrentChildId) && !shouldGoBackToCalendar)
            {
                JumpToVaccineManageView(this.Intent);
                this.Intent.RemoveExtra(CurrentChildId);
            }
            // When no date is stored, the default is today.
            int days = MainViewModel.CalculateDateTime(Settings.Local.Get("GuestAccountDialogShowedTimeKey", DateTime.Today));
            // A logged-in guest sees the dialog once the count passes 13: a value of 14 shows it,
            // 13 does not. The stored date is then reset to today, so the count starts again.
            if (Settings.Local.Get<string>("LoginType") == EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Guest) && days > 13 && MainViewModel.IsLoggedIn)
            {

                ShowGuestAccountDialog();
                Settings.Local.Set("GuestAccountDialogShowedTimeKey", DateTime.Today);
            }

            // One-shot popup after backup setup: the flag is cleared and today is stored under the
            // notice-page key so it is not shown again.
            if (Settings.Local.Get("IsGuestMessageShowedKey", false))
            {
                var pdfView = new IDCooperationPopupView(this, "バックアップ設定が完了しました", "", false, null, true);
                pdfView.Show();
                Settings.Local.Set("IsGuestMessageShowedKey", false);
                Settings.Local.Set("KokuchipageShowedTimeKey", DateTime.Today);
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // These subscriptions belong to this activity and are released when it is destroyed.
            if (_dataSyncToken != null)
            {
                _messenger.Unsubscribe<DataSyncMessage>(_dataSyncToken);
            }
            if (_viewRefreshToken != null)
            {
                _messenger.Unsubscribe<GotoMainViewMessage>(_viewRefreshToken);
            }
            if (_DataSyncBackGroundToken != null)
            {
                _messenger.Unsubscribe<DatasyncForBackGroundMessage>(_DataSyncBackGroundToken);
            }
            if (_titleImageCustomizeToken != null)
            {
                _messenger.Unsubscribe<TitleImageMessage>(_titleImageCustomizeToken);
            }
            if (_iDCooperationNoticeToken != null)
            {
                _messenger.Unsubscribe<IDLinkNoticeMessage>(_iDCooperationNoticeToken);
            }
        }

        /// <summary>
        /// Needs SetContentView to have run; FindViewById returns null for any id missing from the
        /// layout.
        /// </summary>
        private void PrepareView()
        {
            _toolbar = FindViewById<Toolbar>(Resource.Id.MainViewToolbar);
            _toolbarHeader = FindViewById<MainViewToolbar>(Resource.Id.Header);

            _radioButtonHomeButton = FindViewById<RadioButton>(Resource.Id.RadioButtonHomeButton);
            _radioButtonCityInformationsButton = FindViewById<RadioButton>(Resource.Id.RadioButtonCityInformationsButton);
            _radioButtonDiaryButton = FindViewById<RadioButton>(Resource.Id.RadioButtonDiaryButton);
            tabBar = FindViewById<RadioGroup>(Resource.Id.MainViewTabBar);

            cityNewsCountView = FindViewById(Resource.Id.MainViewCityNewsCountTextView);
            layout = FindViewById<LinearLayout>(Resource.Id.MainViewLinearLayout);

            _solneraTabBarLinear = FindViewById<LinearLayout>(Resource.Id.SolneraTabBarLinear);
        }

        private void PrepareProgressDialog()
        {
            ProgressDialog = new CustomProgressDialog(this, "", true, false);
            var set = this.CreateBindingSet<MainView, MainViewModel>();
            set.Apply();
        }

        /// <summary>
        /// The default argument lets this run both as the DataSyncMessage handler and as a direct
        /// call. It re-applies the logged-in state to tabs 1 and 2 before reloading the view-model
        /// data.
        /// </summary>
        public void Reload(DataSyncMessage message = null)
        {
            tabBar.GetChildAt(1).Enabled = tabBar.GetChildAt(2).Enabled = MainViewModel.IsLoggedIn;
            MainViewModel.ReloadData();

            MainViewModel.LoadSeverBookSharingView();
            MainViewModel.LoadElretixCloseConfirmView();
        }


        public void ShowGuestAccountDialog()
        {
            new GuestAccountDialog(this, MainViewModel.GotoIDLinkSettingView).Show();
        }

        /// <summary>
        /// Only a HomeWebView in the container is asked to go back, looked up in allViews by its
        /// view-model type. On any other fragment the press does nothing here.
        /// </summary>
        public override void OnBackPressed()
        {
            if (typeof(HomeWebView).Equals(GetCurrentFlgType(Resource.Id.MainViewFragmentContainer)))
            {
                (allViews[typeof(HomeWebViewModel)] as HomeWebView).GoBackOrReturn();
            }
        }

        #region ActionBar関連
        /// <summary>
        /// While shouldNotifyJiimoUser is set, leaving for the menu first asks for confirmation,
        /// and the passed callback opens the menu. Both paths clear the current web view URL, and
        /// returning true marks the item as handled.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.MainMenu)
            {
                if (HomeWebView.shouldNotifyJiimoUser)
                {
                    Mvx.Resolve<IDialogUtil>()
                        .ShowTwoButtonDialog("まだ予約は完了していません。\nこのページから移動しますか？",
                        "このページから移動すると、予約情報は保存されません。再度予約をする場合は、最初からやり直す必要があります。", null, "キャンセル", () => {
                            OpenViewWithDataSync(ShowMenuView);
                            WebViewManager.GetInstance().CurrentWebViewUrl = "";
                        },"OK");
                }
                else
                {
                    OpenViewWithDataSync(ShowMenuView);
                    WebViewManager.GetInstance().CurrentWebViewUrl = "";
                }
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }


        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// Asks for a background sync only when a logged-in user leaves a HomeWebView; the home
        /// view itself triggers no sync. The view opens either way.
        /// </summary>
        public void OpenViewWithDataSync(OpenView openView)
        {
            //ホームはデータ同期はしない
            if (MainViewModel.IsLoggedIn && typeof(HomeWebView).Equals(GetCurrentFlgType(Resource.Id.MainViewFragmentContainer)))
            {
                _messenger.Publish(new DatasyncForBackGroundMessage(this));
            }
            openView?.Invoke();
        }

        /// <summary>
        /// ToolBarTitle selects the header: ShowHomeWebView sets it, and ShowHomeView sets it to
        /// null.
        /// </summary>
        public void ResetToolBar()
        {
            if (!string.IsNullOrEmpty(MainViewModel.ToolBarTitle))
            {

                ShowWebViewHeader();
            }
            else
            {
                ShowHomeHeader();
            }
        }

        private void ShowHomeHeader()
        {
            _toolbar.NavigationIcon = null;
            SupportActionBar.SetHomeButtonEnabled(false);
            mainViewDelegate?.SetTitle();
        }

        private void ShowWebViewHeader()
        {
            _toolbar.SetNavigationIcon(Resource.Drawable.app_bar_xxhdpi);
            SupportActionBar.SetHomeButtonEnabled(true);
            // Line breaks are dropped, so a title "A\nB" shows as "AB".
            _toolbarHeader.WebViewHeader = MainViewModel.ToolBarTitle.Replace("\n", "");
            _toolbarHeader.ShowHeader(HeaderStatusEnum.Header_WebWiew);
        }
        #endregion

        /// <summary>
        /// The three tab handlers share one pattern: with a reservation pending, they confirm first
        /// and clear shouldNotifyJiimoUser before switching, so the new page does not ask again.
        /// </summary>
        private void InitRadioGroup()
        {

            if (SettingsManager.Settings.SolneraAppTabBarLinearIsShow)
            {
                _solneraTabBarLinear.Visibility = ViewStates.Visible;
            }

            tabBar.GetChildAt(1).Enabled = tabBar.GetChildAt(2).Enabled = MainViewModel.IsLoggedIn;
            _radioButtonHomeButton.Click += (sender, e) => {
                if (HomeWebView.shouldNotifyJiimoUser)
                {
                    Mvx.Resolve<IDialogUtil>()
                        .ShowTwoButtonDialog("まだ予約は完了していません。\nこのページから移動しますか？",
                        "このページから移動すると、予約情報は保存されません。再度予約をする場合は、最初からやり直す必要があります。", null, "キャンセル", () => {
                            HomeWebView.shouldNotifyJiimoUser = false;
                            HomeTabClick();
                        },"OK");
                }
                else
                {
                    HomeTabClick();
                }
            };
            _radioButtonCityInformationsButton.Click += (sender, e) => {

                if (HomeWebView.shouldNotifyJiimoUser)
                {
                    Mvx.Resolve<IDialogUtil>()
                        .ShowTwoButtonDialog("まだ予約は完了していません。\nこのページから移動しますか？",
                        "このページから移動すると、予約情報は保存されません。再度予約をする場合は、最初からやり直す必要があります。", null, "キャンセル", () => {
                            HomeWebView.shouldNotifyJiimoUser = false;
                            CityinfoTabClick();
                        },"OK");
                }
                else
                {
                    CityinfoTabClick();
                }
            };
            _radioButtonDiaryButton.Click += (sender, e) => {

                if (HomeWebView.shouldNotifyJiimoUser)
                {
                    Mvx.Resolve<IDialogUtil>()
                        .ShowTwoButtonDialog("まだ予約は完了していません。\nこのページから移動しますか？",
                        "このページから移動すると、予約情報は保存されません。再度予約をする場合は、最初からやり直す必要があります。", null, "キャンセル", () =>
                    {
                        HomeWebView.shouldNotifyJiimoUser = false;
                        DiaryTabClick();
                    },"OK");
                }
                else
                {
                    DiaryTabClick();
                }
            };
        }

        /// <summary>
        /// Arms the one-shot refresh and invokes it at once. It is not null here because
        /// RefreshMainView has just assigned it, and the callback shows the home view and clears
        /// itself.
        /// </summary>
        private void HomeTabClick()
        {
            //タブ「ホーム」の遷移先を固定させる、その時に、成長の記録とVWはスタックから消せるようにする。
            WebViewManager.GetInstance().CurrentWebViewUrl = null;
            urlFromPush = null;
            RefreshMainView(new GotoMainViewMessage(this, false));
            RefreshFragmentAction(this, null);
            MainViewModel.GetNewsCount();
            shouldGoBackToCalendar = false;
        }

        /// <summary>
        /// When SetCurrentWebViewUrl returns true, the method stops without loading. Otherwise it
        /// loads the city-information page and zeroes the unread-news badge.
        /// </summary>
        private void CityinfoTabClick()
        {
            if (WebViewManager.GetInstance().SetCurrentWebViewUrl("https://www.service.example/top/cityinformations"))
            {
                return;
            }
            MainViewModel.Request = new UrlRequest("https://www.service.example/top/cityinformations");
            ShowHomeWebView(MainViewModel.CityInformationTitle);

            MainViewModel.ShouldShowCityNewsCount = false;
            MainViewModel.CityNewsCount = 0;
            urlFromPush = null;
            shouldGoBackToCalendar = false;
        }

        /// <summary>
        /// Same guard as the city tab; when loading, the request is built with the extra true
        /// argument and an analytics event is sent.
        /// </summary>
        private void DiaryTabClick()
        {
            if (WebViewManager.GetInstance().SetCurrentWebViewUrl("https://www.service.example/top/diary"))
            {
                return;
            }
            MainViewModel.Request = new UrlRequest("https://www.service.example/top/diary", true);
            ShowHomeWebView("成長のきろく");

            MainViewModel.GetNewsCount();
            urlFromPush = null;
            shouldGoBackToCalendar = false;
            GAManager.SendEvent("ホーム", "タップ", "成長のきろくタイムライン", null);
        }

        /// <summary>
        /// Clears the group first and then checks the child at index, which must be a RadioButton.
        /// </summary>
        public void SwitchTabBar(int index)
        {
            ClearRadioButtonCheckedStatus();
            ((RadioButton)tabBar.GetChildAt(index)).Checked = true;
        }

        public void ClearRadioButtonCheckedStatus()
        {
            tabBar.ClearCheck();
        }

        /// <summary>
        /// Runs as the background-sync message handler and works only when CheckSync is due.
        /// Unauthorized wipes local data, login type, sharing code and cookies, signs out of Google
        /// and goes to the login confirmation. IsFromSplash is reset on every call, even when no
        /// sync is needed.
        /// </summary>
        private async void ExecuteDataSync(DatasyncForBackGroundMessage message)
        {
            var manager = DataSyncManager.GetInstance();
            if (manager.IsSyncNeeded(SyncTypeEnum.CheckSync))
            {
                var home = SupportFragmentManager.FindFragmentByTag(typeof(HomeView).ToString()) as HomeView;

                var result = await MainViewModel.ExecuteDataSync(SyncTypeEnum.CheckSync);
                home?.HideDatasyncBar();
                switch (result)
                {
                    case HttpResultEnum.OK:
                        break;
                    case HttpResultEnum.Unauthorized:
                        MainViewModel.RestoreAllData();
                        MainViewModel.RemoveOldLoginType();
                        SharedPreferenceManager.SetSharingCode(this, string.Empty);
                        CookieManagerUtil.RemoveCookies(this);
                        CookieManagerUtil.GoogleSignOut(mGoogleApiClient, this);
                        MainViewModel.GotoLoginConfirmView();
                        Toast.MakeText(this, "データ同期に失敗しました。", ToastLength.Short).Show();
                        break;
                    case HttpResultEnum.BadRequest:
                        Mvx.Resolve<IDialogUtil>().ShowCompleteDialog("", "データ同期に失敗しました。\n再度ログインしなおしてください。",
                            () => { });
                        break;
                    default:
                        Toast.MakeText(this, "データ同期に失敗しました。", ToastLength.Short).Show();
                        break;
                }

            }
            MainViewModel.IsFromSplash = false;
        }

        /// <summary>
        /// currentFlg is captured before the switch so that the final check can tell whether the
        /// user left a HomeWebView. If HomeView is already shown, nothing reloads.
        /// </summary>
        public void ShowHomeView()
        {
            var currentFlg = GetCurrentFlgType(Resource.Id.MainViewFragmentContainer);
            if (typeof(HomeView).Equals(GetCurrentFlgType(Resource.Id.MainViewFragmentContainer)))
            {
                return;
            }
            WebViewManager.GetInstance().CurrentWebViewUrl = "";
            Reload();
            MainViewModel.ToolBarTitle = null;
            SwitchTabBar(0);
            ShowFragment(Resource.Id.MainViewFragmentContainer, typeof(HomeView), new MvxViewModelRequest<HomeViewModel>());
            var tappedViewFlg = GetCurrentFlgType(Resource.Id.MainViewFragmentContainer);
            // Drops any pending refresh once the home view, or no fragment, is in the container.
            if (tappedViewFlg == null || typeof(HomeView).Equals(tappedViewFlg))
            {
                RefreshFragmentAction = null;
            }

            // Requests a sync when a logged-in user leaves a HomeWebView, or on the first show
            // after the splash; ExecuteDataSync then resets IsFromSplash.
            if ((MainViewModel.IsLoggedIn && typeof(HomeWebView).Equals(currentFlg)) || MainViewModel.IsFromSplash)
            {
                _messenger.Publish(new DatasyncForBackGroundMessage(this));
            }
        }

        /// <summary>
        /// Callers must set MainViewModel.Request first, because SendRequest sends it. An existing
        /// HomeWebView is reused instead of being shown again.
        /// </summary>
        public void ShowHomeWebView(string title)
        {
            MainViewModel.ToolBarTitle = title;
            if (!typeof(HomeWebView).Equals(GetCurrentFlgType(Resource.Id.MainViewFragmentContainer)))
            {
                ShowFragment(Resource.Id.MainViewFragmentContainer, typeof(HomeWebView), new MvxViewModelRequest<HomeWebViewModel>());
            }
            MainViewModel.SendRequest();
        }

        /// <summary>
        /// Does not switch views directly; the message content is ignored. It only arms the
        /// callback that OnResume or HomeTabClick runs.
        /// </summary>
        private void RefreshMainView(GotoMainViewMessage message)
        {
            RefreshFragmentAction = (a, b) =>
            {
                ShowHomeView();
                //クリアしないと、次回開くときにも動く
                RefreshFragmentAction = null;
            };
        }

        /// <summary>
        /// result stays null when the chooser is cancelled or returns no data. KitKat takes the
        /// upload-helper path; every other version answers chromeClient's pending upload callback.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            RefreshFragmentAction = null;
            Uri result = (data == null || resultCode != Result.Ok) ? null : data.Data;
            if (Build.VERSION.SdkInt != BuildVersionCodes.Kitkat)
            {
                if (chromeClient.UploadMsg == null)
                    return;
                // A cancelled or empty result answers the pending callback with null and drops it.
                if (result == null)
                {
                    chromeClient.UploadMsg.OnReceiveValue(null);
                    chromeClient.UploadMsg = null;
                    return;
                }
                else if (requestCode == REQUESTCODE_OTHER)
                {
                    //5.0以下は配列じゃないものを食わせる必要がある
                    if (Build.VERSION.SdkInt > BuildVersionCodes.Kitkat && Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
                    {
                        Uri[] resultUriList = { result };

                        chromeClient.UploadMsg.OnReceiveValue(resultUriList[0]);
                    }
                    //それ以外はUri[]を食わせないとファイルパス取得できない
                    else if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                    {
                        Uri[] resultUriList = { result };
                        IValueCallback callback = chromeClient.UploadMsg;
                        Java.Lang.Object[] voids = resultUriList;
                        callback.OnReceiveValue(voids);
                    }
                    else
                    {
                        chromeClient.UploadMsg.OnReceiveValue(result);
                    }
                }
                chromeClient.UploadMsg = null;
                return;
            }

            // On KitKat, only a result under REQUESTCODE_KITKAT reaches the helper; an exception
            // from the upload is written to the console.
            if (result == null || requestCode != REQUESTCODE_KITKAT)
                return;
            try
            {
                //ギャラリー
                imageUploadHelper.UploadImage(result);

            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.StackTrace);
            }
           
        }

        private void RegisterRemoteNotification()
        {
            var util = new NotificationUtil(this);
            util.RegisterRemoteNotification();
        }

        /// <summary>
        /// pushType defaults to 0 when the extra is missing. pushId is reported on a worker thread
        /// without waiting. With no type or no item id, the method stops after that report.
        /// </summary>
        private void ProcessNotificationPushType(Intent intent)
        {
            var pushType = intent.GetIntExtra(NotificationUtil.IntentKeyPushType, 0);
            var pushId = intent.GetStringExtra(NotificationUtil.IntentKeyPushID);
            var fromVaccinationRecordPromotion = intent.GetBooleanExtra("IsByTappingVaccinationRecordPromotionNotification", false);
            if (fromVaccinationRecordPromotion)
            {
                GAManager.SendEvent("接種履歴記録促進プッシュ", "タップ", "", null);
            }
            if (!string.IsNullOrEmpty(pushId)) {
                Task.Run(() =>
                {
                    MainViewModel.CollectPushInfoAsync(pushId);
                });
            }
            var pushItemID = intent.GetStringExtra(NotificationUtil.IntentKeyPushItemID);
            if (pushType == 0 || string.IsNullOrEmpty(pushItemID))
            {
                return;
            }
            var url = "";
            // For example, type 1 with item "57" opens the local-news article URL ending in "57".
            // Types 1, 2 and 6 open a URL, type 4 opens the plan, and any other type is ignored.
            switch (pushType)
            {
                //自治体からのお知らせ
                case 1:
                    url = string.Format("https://www.service.example/localnews/article/{0}", pushItemID);
                    ShowInfoFromPush(url);
                    break;
                //アンケート回答
                case 2:
                    url = string.Format("https://www.service.example/Survey/Input/{0}", pushItemID);
                    ShowInfoFromPush(url);
                    break;
                //計画書詳細
                case 4:
                    ShowDetailPlanFromPush(pushItemID);
                    break;
                //お知らせ詳細
                case 6:
                    url = string.Format("https://www.service.example/EventReservation/Detail?scheduleId={0}", pushItemID);
                    ShowInfoFromPush(url);
                    break;
            }
        }

        /// <summary>
        /// Same mapping as ProcessNotificationPushType, but the values come from view-model fields.
        /// Once a push is handled, they are cleared so the next resume does not repeat it; PushId
        /// is cleared inside the worker task after the report.
        /// </summary>
        private void ProcessNotificationPushTypeFromBackGround()
        {
            var pushType = MainViewModel.PushType;
            var pushItemID = MainViewModel.ItemId;
            var pushId = MainViewModel.PushId;
            if (!string.IsNullOrEmpty(pushId)) {
                Task.Run(() =>
                {
                    MainViewModel.CollectPushInfoAsync(pushId);
                    MainViewModel.PushId = string.Empty; //クリアしないと、次回バックグラウンドでも動く
                });
            }
            if (pushType == 0 || string.IsNullOrEmpty(pushItemID))
            {
                return;
            }
            var url = "";
            switch (pushType)
            {
                //自治体からのお知らせ
                case 1:
                    url = string.Format("https://www.service.example/localnews/article/{0}", pushItemID);
                    ShowInfoFromPush(url);
                    break;
                //アンケート回答
                case 2:
                    url = string.Format("https://www.service.example/Survey/Input/{0}", pushItemID);
                    ShowInfoFromPush(url);
                    break;
                //計画書詳細
                case 4:
                    ShowDetailPlanFromPush(pushItemID);
                    break;
                //リマインド予約追記231016(23年度、さくっと予約)
                //お知らせ詳細
                case 6:
                    url = string.Format("https://www.service.example/EventReservation/Detail?scheduleId={0}", pushItemID);
                    ShowInfoFromPush(url);
                    break;
            }
            MainViewModel.PushType = 0;
            MainViewModel.ItemId = "";
        }

        /// <summary>
        /// A push page opens in the city-information tab: the badge is zeroed, tab 1 is checked and
        /// the URL is kept in urlFromPush.
        /// </summary>
        private void ShowInfoFromPush(string url)
        {
            MainViewModel.Request = new UrlRequest(url);
            ShowHomeWebView(MainViewModel.CityInformationTitle);

            MainViewModel.ShouldShowCityNewsCount = false;
            MainViewModel.CityNewsCount = 0;
            SwitchTabBar(1);

            urlFromPush = url;
        }

        /// <summary>
        /// Acts only when LGCode equals the listed code; any other code does nothing. The item id
        /// is passed as the request URL, and no tab stays checked.
        /// </summary>
        private void ShowDetailPlanFromPush(string url)
        {
            if ("12204".Equals(MainViewModel.LGCode))
            {
                var title = "妊娠・出産・子育て支援プラン";
                MainViewModel.Request = new UrlRequest(url);

                ClearRadioButtonCheckedStatus();
                ShowHomeWebView(title);
            }
        }

        /// <summary>
        /// Only the home fragment uses the delegate's title; web pages keep the header set by
        /// ShowWebViewHeader.
        /// </summary>
        private void ReloadTitleView(TitleImageMessage message)
        {
            if (typeof(HomeView).Equals(GetCurrentFlgType(Resource.Id.MainViewFragmentContainer)))
            {
                mainViewDelegate?.SetTitle();
            }
        }

        private void CreateNotificationChannel()
        {
            if (Build.VERSION.SdkInt < BuildVersionCodes.O || !MainViewModel.IsLoggedIn){return;}
            NotificationChannel channel = new NotificationChannel(NotificationUtil.NotificationChannelId, SettingsManager.Settings.NotificationTitle, NotificationImportance.Default);
            NotificationManager manager = (NotificationManager)GetSystemService(Context.NotificationService);
            manager.CreateNotificationChannel(channel);
        }

        /// <summary>
        /// The message content is ignored; it only reloads the notice web view, as OnCreate does.
        /// </summary>
        private void ShowNoticeWebView(IDLinkNoticeMessage message)
        {
            MainViewModel.LoadNoticeWebView(false);
        }
    }

}
