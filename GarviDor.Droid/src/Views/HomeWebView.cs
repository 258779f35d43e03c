/*
 * Hosts the app's web content in a WebView and routes navigation between its pages and the native
 * screens. LoadUrl gets its requests from ReloadUrlMessage and from child-bar clicks. It resets
 * the page, sets up the child-selection bar, and then either loads the URL or replays HTML cached
 * in WebViewManager. OnPageFinished hides the loading bar, captures uncached page HTML through the
 * ShowHTML JavaScript bridge, updates the header and runs the review popups, while
 * ShouldOverrideUrlLoad intercepts review markers, a custom QR scheme, calendar sync and PDF
 * exports. The parent MainView is shared state: this view installs keyboard and focus callbacks on
 * it and reads its flags to decide where back navigation goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android;
using MvvmCross;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using Android.Net;
using Android.Support.V7.Widget;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Graphics;
using Java.Interop;
using Java.Lang;

using GarviDor.Core.Enums;
using GarviDor.Core.ViewModels;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Core.Utils;
using GarviDor.ViewModels.Common;
using GarviDor.Droid.Utils;
using Acr.Settings;
using GarviDor.Core.Manager;
using GarviDor.Core.Models.Params;
using GarviDor.Core.Models.Entity;
using MvvmCross.Platforms.Android;
using static Android.Views.ViewTreeObserver;
using Firebase.DynamicLinks;
using ZXing.Mobile;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// Pre-draw listener that forwards every pre-draw pass to HomeView.ChangeUsefulInfoView.
    /// </summary>
    class UsefulInfoPreDrawListener : Java.Lang.Object, IOnPreDrawListener
    {
        /// <summary>
        /// The view whose useful-info area is adjusted before each draw.
        /// </summary>
        private HomeView homeView;

        public UsefulInfoPreDrawListener(HomeView view) {
            homeView = view;
        }

        /// <summary>
        /// Android calls this before each frame is drawn, so the adjustment runs on every frame,
        /// not once; returning true lets the draw go ahead instead of cancelling it.
        /// </summary>
        public bool OnPreDraw()
        {
            homeView.ChangeUsefulInfoView();
            return true;
        }
    }

    /// <summary>
    /// Web page view that ties the WebView to HomeWebViewModel and drives the parent MainView's
    /// toolbar, tab bar and child bar.
    /// </summary>
    public class HomeWebView : BaseValsatoSubWebView
    {
        private View _view;
        private View _childListViewArea;
        private MainView _parentView;
        private RecyclerView _childListView;
        private ChildListViewAdapter _childListadapter;
        /// <summary>
        /// Children currently shown in the horizontal bar; ShowChildList replaces it and
        /// OnChildNameItemClick indexes it by the clicked position.
        /// </summary>
        List<Child> _childList = new List<Child>();
        /// <summary>
        /// Loading indicator created at the end of OnCreateView; shown during data sync and while
        /// pages load.
        /// </summary>
        LoadingBar bar;
        /// <summary>
        /// URL last passed to LoadUrl before child-id formatting, so it can still hold a {0}
        /// placeholder; child-bar clicks reload it so the same page opens for another child.
        /// </summary>
        private string _currrentUrl;
        /// <summary>
        /// Set by every LoadUrl so that the next UpdateVisitedHistory clears the WebView history
        /// once.
        /// </summary>
        private bool _needClearWebviewHistory;
        private HomeWebViewModel HomeWebViewModel => ViewModel as HomeWebViewModel;
        /// <summary>
        /// One-shot action queued in LoadUrl when no child exists; OnPageFinished runs it once and
        /// then clears it.
        /// </summary>
        private event EventHandler HideInputAreaAction;

        /// <summary>
        /// Resolved from the MvvmCross container when the instance is constructed.
        /// </summary>
        IMvxMessenger _messenger = Mvx.Resolve<IMvxMessenger>();
        /// <summary>
        /// The three tokens let OnCreateView subscribe once even if it runs again, and let
        /// OnDestroy unsubscribe.
        /// </summary>
        private MvxSubscriptionToken _urlToken;
        private MvxSubscriptionToken _qrCodeScanCompletedMessageToken;
        private MvxSubscriptionToken _qrCodeScanSkipMessageToken;
        /// <summary>
        /// Static, so it is shared by all instances; while true, a second submit failure does not
        /// open another dialog.
        /// </summary>
        private static bool isShowDialog = false;
        private bool isFromTab = false;
        /// <summary>
        /// Page type recorded in OnPageFinished when that page's HTML is not cached yet.
        /// </summary>
        private UrlEnum _urlEnum = UrlEnum.UrlNotDefined;
        /// <summary>
        /// Static flag that is true while the last finished page is on the external reservation
        /// host; child-bar clicks then ask for confirmation before leaving.
        /// </summary>
        public static bool shouldNotifyJiimoUser = false;
        public static bool shouldSwitchJiimoTitle = false;

        /// <summary>
        /// Request code that OnRequestPermissionsResult matches to recognise the storage permission
        /// request.
        /// </summary>
        private const int RequestStorageId = 4001;
        string[] PermissionsStorage =
        {
            Android.Manifest.Permission.WriteExternalStorage,
            Android.Manifest.Permission.ReadExternalStorage
        };

        /// <summary>
        /// Runs a check sync through the parent MainViewModel with the loading bar shown, then
        /// opens the calendar on OK or shows a re-login dialog on BadRequest; any other result does
        /// nothing. ShouldOverrideUrlLoad calls it without awaiting.
        /// </summary>
        public async void GotoCalendarViewWithDataSync(string url)
        {
            var mainViewModel = (MainViewModel)_parentView?.ViewModel;
            bar.Visible = true;
            var res = await mainViewModel.DataSync(SyncTypeEnum.CheckSync);
            bar.Visible = false;
            if (res == HttpResultEnum.OK)
            {
                HomeWebViewModel.GotoCalendar(url);
            }
            else if (res == HttpResultEnum.BadRequest)
            {
                Mvx.Resolve<IDialogUtil>().ShowCompleteDialog("", "データ同期に失敗しました。\n再度ログインしなおしてください。", ()=> { });
            }
        }

        /// <summary>
        /// Loads the submit page for the DX child and schedule ids on the view model, with no
        /// institution code, when the QR scan is skipped.
        /// </summary>
        private void OnQRCodeScanSkip(QRCodeSubmitScanSkipMessage message)
        {
            var url = $"https://www.maternal-app.example/yoshinhyomanage/{HomeWebViewModel.DXChildID}/{HomeWebViewModel.DXScheduleID}/submit";
            WebView.LoadUrl(url);
        }

        /// <summary>
        /// Looks up the scanned code using the locally stored LGCode and user id, then loads the
        /// submit page with the code on success or shows a failure dialog otherwise.
        /// </summary>
        private void OnQRCodeScanCompleted(QRCodeSubmitScanCompletedMessage message)
        {
            // The async lambda is not awaited by RunOnUiThread; the lookup finishes later on the
            // UI thread.
            Activity.RunOnUiThread(async () =>
            {
                var LGCode = Settings.Local.Get<string>("LGCode");
                var ServiceKeyUserID = Settings.Local.Get<string>("SettingServiceKey_UserID");

                var result = await HomeWebViewModel.MedicalInstitutions(ServiceKeyUserID, LGCode, message.QRCode);
                if (result.Status)
                {
                    // For a scanned code "ABC" the loaded URL ends in
                    // "/submit?medicalInstitutionCode=ABC"; the code is appended exactly as
                    // scanned.
                    var url = $"https://www.maternal-app.example/yoshinhyomanage/{HomeWebViewModel.DXChildID}/{HomeWebViewModel.DXScheduleID}/submit";
                    url += "?medicalInstitutionCode=" + message.QRCode;
                    WebView.LoadUrl(url);
                }
                else if (!isShowDialog)
                {
                    // The flag is raised before the dialog opens and cleared only in its callback,
                    // so just one failure dialog is open at a time.
                    isShowDialog = true;
                    Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "提出に失敗しました。", () =>
                    {
                        isShowDialog = false;
                    });
                }
            });
        }

        /// <summary>
        /// Publishes a ReloadUrlMessage for the selected child's vaccination list. This view
        /// subscribes to that message, so the request comes back through LoadUrl here.
        /// </summary>
        private void JumptoWebviewForVaccine()
        {
            var request = new UrlRequest(string.Format("https://www.maternal-app.example/VaccinationManage/List/{0}", this.HomeWebViewModel.MainViewSelectedChildId), false, this.HomeWebViewModel.MainViewSelectedChildId, false);
            _messenger.Publish(new ReloadUrlMessage(this, request));
        }

        /// <summary>
        /// Inflates the bound layout, sets up the WebView and child bar, subscribes to messages and
        /// installs callbacks on the parent MainView; the loading bar is created last.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            _view = this.BindingInflate(Resource.Layout.HomeWebView, null);
            this.WebView = _view.FindViewById<MvxWebView>(Resource.Id.MainWebView);
            InitWebView();
            // The hosting activity must be a MainView, or this cast throws InvalidCastException.
            _parentView = (MainView)Activity;
            this.InitChildNameListViewArea();
            this.WebView.Visibility = ViewStates.Invisible;
            var settings = WebView.Settings;
            // Appends the app marker after a "; " separator to whatever user agent the WebView
            // already reports.
            settings.UserAgentString += $"; {ValsatoDefine.LGVaccineScheduleUserAgent}";

            // The ?? keeps an existing subscription when the view is created again, so each
            // message type has a single handler from this instance.
            _urlToken = _urlToken ?? _messenger.SubscribeOnMainThread<ReloadUrlMessage>(this.LoadUrl);
            _qrCodeScanCompletedMessageToken = _qrCodeScanCompletedMessageToken ?? _messenger.SubscribeOnMainThread<QRCodeSubmitScanCompletedMessage>(this.OnQRCodeScanCompleted);
            _qrCodeScanSkipMessageToken = _qrCodeScanSkipMessageToken ?? _messenger.SubscribeOnMainThread<QRCodeSubmitScanSkipMessage>(this.OnQRCodeScanSkip);

            // The ZXing scanner is initialised with the application before any QR scan can be
            // opened.
            MobileBarcodeScanner.Initialize(Activity.Application);
            // Hands the base class's chrome client and image upload helper to the parent activity.
            _parentView.chromeClient = _chromeClient;
            _parentView.imageUploadHelper = _imageUploadHelper;
            HasOptionsMenu = true;
            // The focus index starts at 0; the parent's JS from GetFocusUpDownJs moves focus up or
            // down, and the InputTouch and SetFocusTotalCount bridges keep the index and count in
            // step.
            _parentView.changeFocusIndex = 0;
            _parentView.DoWebFocusChangeMethod = (flag) =>
            {
                this.LoadJS(_parentView.GetFocusUpDownJs(flag));
            };
            // While the keyboard is open, the tab bar and news count are hidden and the layout
            // fills the screen; -1 is MATCH_PARENT for both width and height, with zero margins.
            _parentView.DoKeyboardOpenMethod = () =>
            {
                _parentView.tabBar.Visibility = ViewStates.Gone;
                _parentView.cityNewsCountView.Visibility = ViewStates.Gone;
                var newParam = new RelativeLayout.LayoutParams(-1,-1);
                newParam.SetMargins(0, 0, 0, 0);
                _parentView.layout.LayoutParameters = newParam;
            };
            // On keyboard close, the tab bar comes back, the news count is shown only when it is
            // above 0, and the bottom margin is restored.
            _parentView.DoKeyboardCloseMethod = () =>
            {
                _parentView.tabBar.Visibility = ViewStates.Visible;
                if (_parentView.MainViewModel.CityNewsCount > 0) {
                    _parentView.cityNewsCountView.Visibility = ViewStates.Visible;
                }
                var newParam = new RelativeLayout.LayoutParams(-1,-1);
                // 54 dp is converted to pixels with the screen density, for example 54 × 2.0 = 108
                // px.
                int dp = (int)(MetricsUtil.GetDensity(_parentView) * 54);
                newParam.SetMargins(0, 0, 0, dp);
                _parentView.layout.LayoutParameters = newParam;
            };
            // Tells the parent that a web page is the current content.
            _parentView.isWebViewPage = true;
            bar = new LoadingBar(Activity, _view.FindViewById<RelativeLayout>(Resource.Id.HomeWebViewRootLayout));
            return _view;
        }

        /// <summary>
        /// Clears both static flags so the next instance does not start out asking for confirmation
        /// or switching the title.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            shouldNotifyJiimoUser = shouldSwitchJiimoTitle = false;
        }

        /// <summary>
        /// Unsubscription happens here rather than in OnDestroyView, to match the ?? reuse of
        /// tokens in OnCreateView.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            if (_urlToken != null)
            {
                _messenger.Unsubscribe<ReloadUrlMessage>(_urlToken);
            }
            if (_qrCodeScanCompletedMessageToken != null)
            {
                _messenger.Unsubscribe<QRCodeSubmitScanCompletedMessage>(_qrCodeScanCompletedMessageToken);
            }
            if (_qrCodeScanSkipMessageToken != null)
            {
                _messenger.Unsubscribe<QRCodeSubmitScanSkipMessage>(_qrCodeScanSkipMessageToken);
            }
        }

        /// <summary>
        /// The toolbar's home/up button goes through GoBackOrReturn, which always returns true and
        /// so marks the event as consumed.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                return GoBackOrReturn();
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Sets up the horizontal RecyclerView and its adapter; the adapter is attached later, the
        /// first time ShowChildList runs.
        /// </summary>
        private void InitChildNameListViewArea()
        {
            _childListViewArea = _view.FindViewById<View>(Resource.Id.HomeWebViewChildBar);
            _childListView = _view.FindViewById<RecyclerView>(Resource.Id.HomeViewChildListArea);
            var layoutManager = new LinearLayoutManager(this.Context);
            layoutManager.Orientation = LinearLayoutManager.Horizontal;
            _childListView.SetLayoutManager(layoutManager);
            _childListadapter = new ChildListViewAdapter(this.Context);
            // When the static reservation flag is set, a two-button dialog asks first; the flag is
            // cleared and the click applied only in the action given with the OK label.
            _childListadapter.ItemClick += (s, p) =>
            {
                if (shouldNotifyJiimoUser){
                    Mvx.Resolve<IDialogUtil>().ShowTwoButtonDialog("まだ予約は完了していません。\nこのページから移動しますか？",
                        "このページから移動すると、予約情報は保存されません。再度予約をする場合は、最初からやり直す必要があります。", 
                        null,"キャンセル", () => {
                            shouldNotifyJiimoUser = false;
                            OnChildNameItemClick(s, p);
                        },"OK");
                }else OnChildNameItemClick(s, p);
            };
            // Asks the view model to reload its data once the child bar is ready.
            HomeWebViewModel.ReloadData();
        }

        /// <summary>
        /// Makes the clicked child the selected one and reloads the current URL for it; a null list
        /// or an out-of-range position returns to the home view instead.
        /// </summary>
        private void OnChildNameItemClick(object sender, int position)
        {
            if (_childList != null && position < _childList.Count)
            {
                this.HomeWebViewModel.MainViewSelectedChildId = _childList[position].ChildId;

                //最初に開いたカレンダー画面から、今開きたい子供の予定一覧への移動
                if (_currrentUrl.Contains("https://www.maternal-app.example/VaccinationRecord/List") && _currrentUrl.Contains("&"))
                {
                    // Keeps only the text before the first '&'; for example "List?a=1&b=2" becomes
                    // "List?a=1".
                    var firstpartOfUrl = _currrentUrl.Split('&');
                    // The request carries an empty child id; LoadUrl fills the placeholder from
                    // MainViewSelectedChildId, which was just set.
                    LoadUrl(new ReloadUrlMessage(this, new UrlRequest(firstpartOfUrl[0], false, "", false)));
                }
                else
                    LoadUrl(new ReloadUrlMessage(this, new UrlRequest(_currrentUrl, false, "", false)));
            }
            else
            {
                // A position outside the list falls back to the home view.
                _parentView.ShowHomeView();
            }
        }

        /// <summary>
        /// Fills the bar with all of the view model's children when predicate is null, or with a
        /// new list of the matches from FindAll.
        /// </summary>
        private void ShowChildList(Predicate<Child> predicate = null)
        {
            _childListViewArea.Visibility = ViewStates.Visible;
            if (predicate == null)
            {
                _childList = HomeWebViewModel.MainViewChildsList;
            }
            else
            {
                _childList = HomeWebViewModel.MainViewChildsList.FindAll(predicate);
            }
            _childListadapter.SetChildContent(_childList, HomeWebViewModel.MainViewSelectedChildId);

            // The adapter is attached on the first call only; later calls just notify it that the
            // data changed.
            if (_childListView.GetAdapter() == null)
            {
                _childListView.SetAdapter(_childListadapter);
            }
            else
            {
                _childListadapter.NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Chooses the back target in order: after a finished submission go to the vaccination
        /// list; else go back in web history unless BackToHomeView forbids it; else from the
        /// vaccination list go home or to the calendar; else from a push-opened URL go to city
        /// information; else go home.
        /// </summary>
        public bool GoBackOrReturn()
        {
            // Same URL test as the completion dialog in OnPageFinished: a path prefix compared
            // ignoring case, plus "finishedType=1".
            if (WebView.Url.StartsWith("https://www.maternal-app.example/yoshinhyomanage", StringComparison.OrdinalIgnoreCase) && WebView.Url.Contains("finishedType=1"))
            {
                JumptoWebviewForVaccine();
            }
            else
            {
                // BackToHomeView can send the user home even when the WebView still has history.
                if (WebView.CanGoBack() && !WebViewUrl.BackToHomeView(WebView.Url))
                {
                    WebView.GoBack();
                }
                else if (WebView.Url.Contains("https://www.maternal-app.example/VaccinationManage/List/"))
                {
                    // The parent's shouldGoBackToCalendar flag decides whether back from the
                    // vaccination list goes home or to the calendar.
                    if (!_parentView.shouldGoBackToCalendar)
                    {
                        WebView.StopLoading();
                        _parentView.ShowHomeView();
                    }
                    else
                    {
                        // Clears the stored calendar date before returning to the calendar, and
                        // resets the flag so the next back from this list goes home.
                        SharedPreferenceManager.SetCalendarSelectedDate(Activity, string.Empty);
                        HomeWebViewModel.BackToCalendarView();
                        _parentView.shouldGoBackToCalendar = false;
                    }
                }else if(!string.IsNullOrEmpty(_parentView.urlFromPush) && _currrentUrl.ToLower().Equals(_parentView.urlFromPush.ToLower())){
                    // The URLs are compared after ToLower on both sides; urlFromPush is cleared
                    // afterwards so this redirect applies only once.
                    HomeWebViewModel.Request = new UrlRequest("https://www.maternal-app.example/top/cityinformations",false,"",false);
                    HomeWebViewModel.SendRequest();
                    _parentView.urlFromPush = null;
                }
                else
                {
                    WebView.StopLoading();
                    _parentView.ShowHomeView();
                }
            }
            return true;
        }

        /// <summary>
        /// Handles a ReloadUrlMessage; a null request or an empty URL is ignored.
        /// </summary>
        void LoadUrl(ReloadUrlMessage message)
        {
            if (message.Request == null || string.IsNullOrEmpty(message.Request.Url))
            {
                return;
            }

            // With no child registered, queues JS that removes the first element with this class
            // list once the page finishes; ShowHTML uses the same class string to tell pages
            // apart.
            if (HomeWebViewModel.IsNotExistChild)
            {
                HideInputAreaAction = (a, b) =>
                {
                    WebView.LoadUrl("javascript:document.getElementsByClassName(\"bbs bt-n-sp pt40 pb40 pt15-sp pb20-sp bg-white\")[0].remove();");
                };
            }

            // Empties the current document and resets the toolbar before the new page starts
            // loading.
            WebView.LoadUrl("javascript:document.open();document.close();");
            _parentView.ResetToolBar();

            _currrentUrl = message.Request.Url;
            // The bar is hidden only for ChildListMode.None; otherwise SwitchChildListMode fills
            // it, or may still hide it in its default branch.
            _childListViewArea.Visibility = HomeWebViewModel.ShouldInitChildListBar(this._currrentUrl).Equals(ChildListMode.None) ? ViewStates.Gone : ViewStates.Visible;
            if (_childListViewArea.Visibility.Equals(ViewStates.Visible))
            {
                SwitchChildListMode(_currrentUrl);
            }
            // A URL like ".../List/{0}" with selected id "12" becomes ".../List/12"; a URL without
            // a placeholder is unchanged.
            var url = string.Format(_currrentUrl, HomeWebViewModel.MainViewSelectedChildId);

            // Makes the next UpdateVisitedHistory clear history, so the page loaded here becomes
            // the start of back navigation.
            _needClearWebviewHistory = true;

            // The page type is worked out from the formatted URL and the request's FromTab flag.
            var urlEnum = WebViewManager.GetInstance().GetUrlEnum(url, message.Request.FromTab);
            
            // When HTML for this page type is cached, it is rendered with the URL as base so
            // relative links resolve, and the toolbar title is sent as the screen name; otherwise
            // the URL is fetched.
            if(WebViewManager.GetInstance().CheckHtmlData(urlEnum)){
                WebView.LoadDataWithBaseURL(url, WebViewManager.GetInstance().GetHtmlData(urlEnum), "text/html", "UTF-8", null);

                GAManager.SendScreen(_parentView.MainViewModel.ToolBarTitle);

            }else
                WebView.LoadUrl(url);
        }

        /// <summary>
        /// Shows the loading bar whenever a page starts loading.
        /// </summary>
        public override void OnLoadStarted(object sender, WebViewEventArgs e)
        {
            base.OnLoadStarted(sender, e);
            bar.Visible = true;
        }

        /// <summary>
        /// Hides the loading bar, runs any queued one-shot JS, resets keyboard focus, caches HTML,
        /// updates the child bar and header, handles the anniversary popup and the submission
        /// dialog, then records the screen.
        /// </summary>
        protected override void OnPageFinished(object sender, WebViewEventArgs e)
        {
            base.OnPageFinished(sender, e);
            bar.Visible = false;
            // The queued action is cleared right after it runs, so it fires for one page only.
            if (HideInputAreaAction != null)
            {
                HideInputAreaAction(this, null);
                HideInputAreaAction = null;
            }

            //Improve using Keyboard between edittexts in webview.
            _parentView.changeFocusIndex = 0;

            // The page type is worked out from the finished URL with the isFromTab field.
            var url = e.Url;
            var urlEnum = WebViewManager.GetInstance().GetUrlEnum(url, isFromTab);
         
            // For a known page type with nothing cached yet, records the type and runs JS that
            // passes the page markup, wrapped in head tags, to the ShowHTML bridge below, which
            // stores it.
            if(urlEnum != UrlEnum.UrlNotDefined && WebViewManager.GetInstance().CheckHtmlData(urlEnum) == false){
                _urlEnum = urlEnum;
                LoadJS(@"javascript:window.showHtml.ShowHTML('<head>'+document.getElementsByTagName('html')[0].innerHTML+'</head>');");
            }

            // While the bar is visible, it is filtered again; in modes without a list, the default
            // predicate keeps just the current child.
            if (_childListViewArea.Visibility.Equals(ViewStates.Visible))
            {
                SwitchChildListMode(e.Url, child => child.ChildId.Equals(HomeWebViewModel.CurrentChild.ChildId));
            }
            // Both static flags follow whether the finished URL contains the external reservation
            // host; on that host the header gets a fixed title and the site's own header is hidden
            // by JS.
            shouldNotifyJiimoUser = shouldSwitchJiimoTitle = e.Url.Contains("https://www.jiimo.biz");
            if (e.Url.Contains("https://www.jiimo.biz"))
            {
                this._parentView._toolbarHeader.WebViewHeader = "オンライン予約";
                this._parentView._toolbarHeader.ShowHeader(HeaderStatusEnum.Header_WebWiew);
                //Remove title bar in jiimo web view
                LoadJS("javascript:document.getElementsByTagName(\"header\")[0].style.display=\"none\"");
            }
            else if (!string.IsNullOrEmpty(_parentView.MainViewModel.ToolBarTitle))
            {
                // Otherwise the toolbar title is shown as the header with its newlines removed.
                this._parentView._toolbarHeader.WebViewHeader = _parentView.MainViewModel.ToolBarTitle.Replace("\n","");
                this._parentView._toolbarHeader.ShowHeader(HeaderStatusEnum.Header_WebWiew);
            }
            // The anniversary popup is armed in ShouldOverrideUrlLoad and checked here on the next
            // finished page.
            if (ShowReviewpopupManager.GetInstance().IsPopupAnniversary)
            {
                if (e.Url.Contains("Anniversary/detail"))
                {
                    SharedPreferenceManager.AddSubmitAnniversaryNumber(this.Context);
                    // The stored counter is compared against the numeric value of the Anniversary
                    // enum member, so changing that enum value changes the threshold.
                    if (SharedPreferenceManager.GetSubmitAnniversaryNumber(this.Context) >= (int) ReviewpopupTypeEnum.Anniversary)
                    {
                        WebViewClient.Reviewpopup(ReviewpopupTypeEnum.Anniversary, this.WebView);
                    }
                }
                // The popup flag is cleared after any finished page, whether or not that page was
                // the anniversary detail.
                ShowReviewpopupManager.GetInstance().IsPopupAnniversary = false;
            }

            // A finished submission page shows the completion dialog.
            if (e.Url.StartsWith("https://www.maternal-app.example/yoshinhyomanage", StringComparison.OrdinalIgnoreCase) && e.Url.Contains("finishedType=1"))
            {
                Mvx.IoCProvider.Resolve<IDialogUtil>().ShowConfirmDialog("", "提出が完了しました。", () => { });
            }

            // Records the screen under the WebView's page title.
            GAManager.SendScreen(WebView.Title);
        }

        /// <summary>
        /// Chooses the child-bar filter from the URL's mode: All shows everyone, Infant and Fetus
        /// show the current child's type, and any other mode uses defaultPredicate or hides the
        /// bar.
        /// </summary>
        private void SwitchChildListMode(string url, Predicate<Child> defaultPredicate = null)
        {
            var childListMode = HomeWebViewModel.ShouldInitChildListBar(url);
            switch (childListMode)
            {
                // No predicate, so every child from the view model is listed.
                case ChildListMode.All:
                    ShowChildList(null);
                    break;
                case ChildListMode.Infant:
                case ChildListMode.Fetus:
                    // Infant and Fetus modes both list just entries whose type matches the current
                    // child, so one bar never mixes children and the mother.
                    ShowChildList(child => child.ChildType.Equals(HomeWebViewModel.CurrentChild.ChildType));
                    break;
                // LoadUrl calls this without a predicate, so an unlisted mode hides the bar there;
                // OnPageFinished passes one, so the bar keeps the current child.
                default:
                    if (defaultPredicate != null)
                    {
                        ShowChildList(defaultPredicate);
                    }
                    else
                    {
                        _childListViewArea.Visibility = ViewStates.Gone;
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs after LoadUrl: the first history update clears WebView history once, so CanGoBack
        /// in GoBackOrReturn starts false on the newly loaded page.
        /// </summary>
        protected override void UpdateVisitedHistory(object sender, WebViewEventArgs e)
        {
            base.UpdateVisitedHistory(sender, e);
            if (_needClearWebviewHistory)
            {
                _needClearWebviewHistory = false;
                WebView.ClearHistory();
            }
        }

        /// <summary>
        /// Review markers return before the base handler runs. Every other URL reaches the base
        /// handler, then at most one branch of the final chain: main view, calendar sync, or one of
        /// the PDF exports.
        /// </summary>
        protected override void ShouldOverrideUrlLoad(object sender, WebViewEventArgs e)
        {
            // give the host application a chance to take over the control when a new url is about to be loaded
            if (e.Url.Contains("reviewpopupvaccination"))
            {
                // The vaccination review popup gets the full URL.
                WebViewClient.ReviewpopupVaccination(e.Url, this.WebView);
                return;
            }
            if (e.Url.Contains("reviewpopupmaternitygraph"))
            {
                WebViewClient.Reviewpopup(ReviewpopupTypeEnum.Maternitygraph, this.WebView);
                return;
            }
            if (e.Url.Contains("reviewpopupdiary"))
            {
                // The diary counter grows on every marker, and the popup shows from the third one
                // on: counts 1 and 2 show nothing, 3, 4 and so on show it.
                SharedPreferenceManager.AddSubmitDiaryNumber(this.Context);
                if (SharedPreferenceManager.GetSubmitDiaryNumber(this.Context) >= 3)
                {
                    WebViewClient.Reviewpopup(ReviewpopupTypeEnum.Diary, this.WebView);
                }
                return;
            }
            if (e.Url.Contains("reviewpopupanniversary"))
            {
                // Only arms the flag; OnPageFinished decides whether the popup shows.
                ShowReviewpopupManager.GetInstance().IsPopupAnniversary = true;
                return;
            }

            // On the external reservation host, _openWithBrowser is set to false before the base
            // handler runs.
            if (e.Url.Contains("https://www.jiimo.biz"))
            {
                _openWithBrowser = false;
            }

            // A string that is not an absolute URI makes this constructor throw
            // UriFormatException.
            var uri = new System.Uri(e.Url);
            
            // For the custom scheme, loading stops, the request is marked handled, the QR scan
            // view opens, and the current page reloads; there is no return, so the base handler
            // and the checks below still run.
            if (uri.Scheme == "priverel-dx-custom-app")
            {
                this.WebView.StopLoading();
                e.Result = true;
                HomeWebViewModel.OpenQRScanView(uri);
                this.WebView.Reload();
            }
            // The base handler runs after the custom-scheme check and before the navigation and
            // PDF checks.
            base.ShouldOverrideUrlLoad(sender, e);

            // Setting e.Result to true marks the navigation as taken over by the app.
            if (HomeWebViewModel.ShouldGotoMainView(e.Url))
            {
                this.WebView.StopLoading();
                e.Result = true;
                _parentView.ShowHomeView();
            }
            else if (e.Url.Contains("GoApp=True"))
            {
                // A URL containing GoApp=True is handled natively: the data sync runs and then the
                // calendar opens.
                e.Result = true;
                GotoCalendarViewWithDataSync(e.Url);
            }
            else if (SettingsManager.Settings.HeightWeightRecordsPdfOutputEnabled && e.Url.Contains("InfantGraphExport"))
            {
                // Each export needs its settings switch on and its marker in the URL; the first
                // match downloads under a fixed file name and stops the WebView loading.
                CommonDownloadPdfFile("Growth_Chart_Export.pdf", HomeWebViewModel.AccessToken, e.Url);
                this.WebView.StopLoading();
            }
            else if (SettingsManager.Settings.VaccinationHistoryPdfOutputEnabled && e.Url.Contains("ExportTheFile"))
            {
                CommonDownloadPdfFile("Immunization_Record_Export.pdf", HomeWebViewModel.AccessToken, e.Url);
                this.WebView.StopLoading();
            }
            else if (SettingsManager.Settings.MhExportToPdfOutputEnabled && e.Url.Contains("MhExportToPdf"))
            {
                CommonDownloadPdfFile("妊婦健診の記録.pdf", HomeWebViewModel.AccessToken, e.Url);
                this.WebView.StopLoading();
            }
            else if (SettingsManager.Settings.DentalExportToPdfOutputEnabled && e.Url.Contains("DentalExportToPdf"))
            {
                CommonDownloadPdfFile("歯科検診の記録.pdf", HomeWebViewModel.AccessToken, e.Url);
                this.WebView.StopLoading();
            }
            else if (SettingsManager.Settings.IhExportToPdfOutputEnabled && e.Url.Contains("IhExportToPdf"))
            {
                CommonDownloadPdfFile("乳幼児健診の記録.pdf", HomeWebViewModel.AccessToken, e.Url);
                this.WebView.StopLoading();
            }
        }

        private string _pdfFileName;
        private string _pdfUrl;
        /// <summary>
        /// On Android M and later, storage permission is checked at run time: with permission the
        /// file downloads now; without it, the name and URL are saved for
        /// OnRequestPermissionsResult, and the request follows an optional explanation dialog.
        /// </summary>
        protected void CommonDownloadPdfFile(string filename, string accessToken, string url)
        {
            // Before Android M, permissions are granted at install, so the download starts
            // directly.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                if (Activity.CheckSelfPermission(Manifest.Permission.WriteExternalStorage) == Permission.Granted)
                {
                    BaseValsatoView.DownloadPdfFile(filename, accessToken, url);
                }
                else
                {
                    _pdfFileName = filename;
                    _pdfUrl = url;
                    // This is true once the user has denied the permission without choosing not to
                    // be asked again; the explanation dialog opens before the request.
                    if (ShouldShowRequestPermissionRationale(Manifest.Permission.WriteExternalStorage))
                    {
                        Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "PDFを保存するためには許可が必要になります。",
                            () =>
                            {
                                this.RequestPermissions(PermissionsStorage, RequestStorageId);
                            });
                    }
                    else
                    {
                        this.RequestPermissions(PermissionsStorage, RequestStorageId);
                    }
                }
            }
            else
            {
                BaseValsatoView.DownloadPdfFile(filename, accessToken, url);
            }
        }

        /// <summary>
        /// Handles only this view's storage request code; other codes are ignored.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions,
                                                        [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == RequestStorageId)
            {
                // Only the first result is checked, which belongs to WriteExternalStorage, the
                // first entry in PermissionsStorage.
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    // Uses the file name and URL saved before the request, with the access token
                    // read at this moment.
                    BaseValsatoView.DownloadPdfFile(_pdfFileName, HomeWebViewModel.AccessToken, _pdfUrl);
                }
                else
                {
                    Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "許可されていないため、PDFの保存ができません。", () => {});
                }
            }
        }

        /// <summary>
        /// Called from page JS with the number of focusable inputs, which the parent uses for up
        /// and down focus moves.
        /// </summary>
        [JavascriptInterface]
        [Export("SetFocusTotalCount")]
        public void SetFocusTotalCount(int jsResult)
        {
            this._parentView.changeFocusTotalCount = jsResult;
        }

        /// <summary>
        /// Called from page JS with the index of the input that was touched, so the next up or down
        /// move starts from there.
        /// </summary>
        [JavascriptInterface]
        [Export("InputTouch")]
        public void InputTouch(int jsResult)
        {
            this._parentView.changeFocusIndex = jsResult;
        }

        /// <summary>
        /// Receives the page markup sent by the JS in OnPageFinished and caches it under a page
        /// type chosen by the title; pages with other titles are not cached.
        /// </summary>
        [Export("ShowHTML")]
        [JavascriptInterface]
        public void ShowHTML(string html)
        {
            //save to memory data
            var title = WebViewManager.GetInstance().GetTitleInHtml(html);

            // Pages are told apart by title; a growth page holding the input block is cached as
            // UrlMedicalCheckup, one without it as UrlInfantGraph.
            if (title.Contains("成長のきろく"))
            {
                // The same class string that LoadUrl's queued JS removes marks the page that holds
                // the input block.
                if (html.Contains("bbs bt-n-sp pt40 pb40 pt15-sp pb20-sp bg-white"))
                {
                    WebViewManager.GetInstance().SetHtmlData(UrlEnum.UrlMedicalCheckup, html);
                }
                else
                {
                    WebViewManager.GetInstance().SetHtmlData(UrlEnum.UrlInfantGraph, html);
                }

            }else if(title.Contains("子育て情報")){
                 // A page with this title is cached as UrlMaternityMedicalCheckup.
                 WebViewManager.GetInstance().SetHtmlData(UrlEnum.UrlMaternityMedicalCheckup, html);
            }
      }

    }
}
