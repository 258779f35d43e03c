/*
 * Shows a calendar page in a web view and lets the user open a day's schedule or a login dialog
 * from it. OnCreate builds the legend and login dialogs, wires the web view client and the
 * "HTMLOUT" JavaScript bridge, and binds the view model's HtmlString to the web view. It also
 * subscribes to data-sync messages. OnResume only sets a flag, and the HTML is generated later in
 * OnWindowFocusChanged, when the web view has a measured height. OnPause asks the page for its
 * displayed date, which the bridge stores in shared preferences. The next LoadHtmlString uses that
 * date once and then clears it.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Utils;
using Android.Content;
using Android.Graphics;
using GarviDor.Core.ViewModels.Messages;
using MvvmCross.Plugin.Messenger;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// 予防接種カレンダー
    /// </summary>
    [Activity(Label = "カレンダー", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, LaunchMode = Android.Content.PM.LaunchMode.SingleTask, Name = "garvidor.droid.views.CalendarView")]
    public class CalendarView : MvxActionBarActivity
    {
        /// <summary>
        /// Its HtmlString setter loads the page, so every bound HtmlString change from the view
        /// model redraws the calendar.
        /// </summary>
        private MvxWebView _webView;
        // プログレスのオーバーレイを表示するのに必要
        private CommonWebViewClient _client;
        /// <summary>
        /// Shown from the legend button and closed by its own cancel image.
        /// </summary>
        private CustomAlertDialog _legendDialog;
        /// <summary>
        /// Shown after each page load for which the view model's ShowLoginFirstDialog returns true.
        /// </summary>
        private CustomAlertDialog _loginDialog;

        /// <summary>
        /// Made visible in OnLoadFinished, so the legend can only be opened once a page has
        /// finished loading.
        /// </summary>
        private LinearLayout _legendBtn;
        /// <summary>
        /// Both dialog initializers assign this field. InitLegendView runs second, so afterwards it
        /// holds the legend dialog's button. Each click handler was attached before the field was
        /// overwritten.
        /// </summary>
        private ImageView _cancelBtn;
        /// <summary>
        /// Null when ViewModel is not a CalendarViewModel, and the methods below dereference it
        /// without a check.
        /// </summary>
        protected GarviDor.Core.ViewModels.CalendarViewModel CalendarViewModel
        {
            get { return ViewModel as GarviDor.Core.ViewModels.CalendarViewModel; }
        }
        /// <summary>
        /// Kept so OnDestroy can unsubscribe. The ?? in OnCreate keeps a second OnCreate on the
        /// same instance from subscribing twice.
        /// </summary>
        private MvxSubscriptionToken _dataSyncToken;
        private DateTime _currentDate;
        /// <summary>
        /// Set by OnResume and cleared by the first OnWindowFocusChanged that gains focus, so the
        /// calendar is generated once per resume rather than on every focus change.
        /// </summary>
        private bool _needsCalendarLoad;
        public DateTime CurrentDate {
            get { return _currentDate; }
            set { _currentDate = value; }
        }

        /// <summary>
        /// 表示エリアの高さ
        /// </summary>
        private int CalendarHeight { get; set; }

        private IMvxMessenger _messenger;
        public IMvxMessenger Messenger
        {
            get
            {
                // Resolved from the MvvmCross container on first use and cached afterwards.
                return _messenger ?? (_messenger = MvvmCross.Mvx.Resolve<IMvxMessenger>());
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // ビューをセットの前にインスタンス化が必要
            SetContentView(Resource.Layout.CalendarView);
            // ActionBarに戻るボタンを表示
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // Standard mode means the action bar shows no tabs or list navigation.
            SupportActionBar.NavigationMode = Android.Support.V7.App.ActionBar.NavigationModeStandard;

            // ActionBarの影を消す
            SupportActionBar.Elevation = 0;

            // バインディングのセット前の箇所はここに記載
            InitSubViews();

            // Runs after SetContentView because FindViewById needs the inflated layout, and before
            // any load, so the client and bridge are in place for the first page.
            InitWebView();

            // Main-thread delivery is needed because DataSyncFinished reads the web view's height
            // and triggers a reload.
            _dataSyncToken = _dataSyncToken ?? Messenger.SubscribeOnMainThread<DataSyncMessage>(DataSyncFinished);
        }

        private void InitSubViews()
        {
            InitLoginGuideDialog();
            InitLegendView();
        }

        private void InitWebView()
        {
            // Webview初期化
            _webView = FindViewById<MvxWebView>(Resource.Id.calendarWebView);
            _webView.Settings.JavaScriptEnabled = true;
            _webView.HorizontalScrollBarEnabled = false;
            _webView.VerticalScrollBarEnabled = false;
            _webView.SetBackgroundColor(Android.Graphics.Color.Transparent);

            // JavaScriptから値を受取るための処理
            _client = new CommonWebViewClient(this, "", true, false);
            // Links to the local schedule page are intercepted here instead of being navigated to
            // inside the web view.
            _client.ShouldOverrideUrlLoad += ShouldOverrideUrlLoad;
            // After each page load this reveals the legend button and may show the login guide.
            _client.OnLoadFinished += OnLoadFinished;

            _webView.SetWebViewClient(_client);

            // Exposes this activity to page script as window.HTMLOUT. Only SetCalendarDate is
            // exported, and OnPause relies on it to get the displayed date back.
            _webView.AddJavascriptInterface(this, "HTMLOUT");

            // One binding pushes the view model's HtmlString into MvxWebView.HtmlString, which
            // loads it against the asset base URL.
            var bindingSet = this.CreateBindingSet<CalendarView, CalendarViewModel>();
            bindingSet
                .Bind(_webView)
                .For(x => x.HtmlString)
                .To(vm => vm.HtmlString);
            bindingSet.Apply();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Webviewのカレント表示年月を取得する
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Kitkat)
            {
                // The script reads the date that fullCalendar is showing and hands it back through
                // HTMLOUT.SetCalendarDate. EvaluateJavascript exists from KitKat on, and older
                // versions run the same code as a javascript: URL.
                _webView.EvaluateJavascript("javascript:( function () { var moment = $('#calendar').fullCalendar('getDate'); window.HTMLOUT.SetCalendarDate(moment.format()); } ) ()", null);
            }
            else
            {
                _webView.LoadUrl("javascript:( function () { var moment = $('#calendar').fullCalendar('getDate'); window.HTMLOUT.SetCalendarDate(moment.format()); } ) ()");
            }
        }

        // Webviewのカレント表示年月を保存する
        [Android.Webkit.JavascriptInterface]
        [Java.Interop.Export("SetCalendarDate")]
        public void SetCalendarDate(string jsResult)
        {
            // Runs when the page script calls back. Whatever string moment.format() produced is
            // saved unchanged and read back by the next LoadHtmlString.
            SharedPreferenceManager.SetCalendarSelectedDate(this, jsResult);
        }

        protected override void OnResume()
        {
            base.OnResume();

            SharedPreferenceManager.SetDailyScheduleViewSource(this, 1);
            // The actual load waits for window focus, when _webView.Height is measured and
            // nonzero.
            _needsCalendarLoad = true;
        }

        protected override void OnStart()
        {
            base.OnStart();
            GAManager.SendStartScreen(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            GAManager.SendFinishScreen(this);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The progress overlay belongs to this activity, so it is dismissed here.
            _client?.DismissProgressDialog();
            Messenger.Unsubscribe<DataSyncMessage>(_dataSyncToken);
        }

        // Toolbarの「メニュー」ボタンを押したときの処理
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The action bar's up arrow simply finishes this activity.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // 左上の戻るボタン
                Finish();
                return true;
            }
            else if (item.ItemId == Resource.Id.MainMenu)
            {
                ShowMenuView();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Inflates the shared main menu, whose MainMenu item opens ShowMenuView.
            MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            return base.OnCreateOptionsMenu(menu);

        }

        private void InitLegendView()
        {
            //ダイアログ内のビューをインスタンス化
            View view = this.BindingInflate(Resource.Layout.CalendarLegendView, null);
            _cancelBtn = view.FindViewById<ImageView>(Resource.Id.dialogCancel);

            var screenHeight = MetricsUtil.GetScreenHeightInPixel(this);
            var density = MetricsUtil.GetDensity(this);

            _legendDialog = new CustomAlertDialog(this, view);
            //ダイアログの大きさ設定
            var layoutParams = _legendDialog.LayoutParams;
            // Converts 280 dp to pixels. For example, at density 3 the dialog is 840 px wide.
            layoutParams.Width = (int)(280 * density);
            layoutParams.Gravity = GravityFlags.Bottom;
            // VerticalMargin is a fraction of the screen height. For example, 34 dp at density 3
            // is 102 px, and on a 1920 px screen that gives a margin of about 0.053.
            layoutParams.VerticalMargin = 34 * density / screenHeight;
            _legendDialog.LayoutParams = layoutParams;

            _legendBtn = FindViewById<LinearLayout>(Resource.Id.legendButton);

            _legendBtn.Click += (sender, e) =>
            {
                _legendDialog.Show();
            };

            _cancelBtn.Click += (sender, e) => { _legendDialog.Dismiss(); };
        }

        /// <summary>
        /// Chooses the initial date and area height, then asks the view model for the page. The
        /// view model's HtmlString then reaches the web view through the binding.
        /// </summary>
        private void LoadHtmlString()
        {
            //カレンダーの表示日付を保持
            var tmp = SharedPreferenceManager.GetCalendarSelectedDate(this);
            //表示日付初期化
            if (string.IsNullOrEmpty(CalendarViewModel.InitDate))
            {
                // The fallback, today, is used only when the view model has no date yet.
                CalendarViewModel.InitDate = DateTime.Today.ToString("yyyy-MM-dd");
            }
            if (!string.IsNullOrWhiteSpace(tmp))
            {
                // A date saved by OnPause takes precedence over the fallback. It is cleared right
                // away, so it restores the calendar only once.
                CalendarViewModel.InitDate = tmp;
                SharedPreferenceManager.SetCalendarSelectedDate(this, string.Empty);
            }

            // HTML描画領域の高さ計算
            float density = Resources.DisplayMetrics.Density;
            // Converts the pixel height to dp and subtracts 20. For example, 1500 px at density 3
            // gives 500 − 20 = 480.
            CalendarHeight = (int)(_webView.Height / density - 20);

            CalendarViewModel.LoadGraphView(CalendarViewModel.InitDate, CalendarHeight);
        }

        public void DataSyncFinished(DataSyncMessage message)
        {
            // Regenerates the calendar after a data sync so it shows the updated data.
            LoadHtmlString();
        }

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            base.OnWindowFocusChanged(hasFocus);
            // Losing focus, or a focus change without a prior OnResume, does not reload the page.
            if (!hasFocus || !_needsCalendarLoad)
            {
                return;
            }
            _needsCalendarLoad = false;
            // カレンダーのHTML描画
            LoadHtmlString();
        }

        public void ShouldOverrideUrlLoad(object sender, WebViewEventArgs e)
        {
            // Intercepts only local links whose URL contains Valsato_APP and reads the date after
            // the first equals sign.
            if (e.Url.StartsWith("file") && e.Url.Contains("Valsato_APP"))
            {
                // 日付を取得する
                var tmp = e.Url.Split(new string[] { "=" }, StringSplitOptions.None);
                // The fallback date uses slashes, unlike the dashed InitDate format. It is used
                // only when the URL has no "=".
                var dateStr = DateTime.Now.ToString("yyyy/MM/dd");
                if (tmp.Length > 1)
                {
                    // This takes the text between the first and second "=". For example, a URL
                    // ending "Valsato_APP=X=Y" yields "X".
                    dateStr = tmp[1];
                }
                // カレンダー画面から１日接種予定表へ遷移
                CalendarViewModel.ShowDailyScheduleView(dateStr);

                // Setting Result tells the client that this URL was handled here.
                e.Result = true;
            }
        }

        public void OnLoadFinished(object sender, WebViewEventArgs e)
        {
            // Guards against a load finishing before InitLegendView has assigned the button.
            if (_legendBtn != null)
            {
                _legendBtn.Visibility = ViewStates.Visible;
            }

            if (CalendarViewModel.ShowLoginFirstDialog())
            {
                _loginDialog.Show();
            }
        }

        private void InitLoginGuideDialog()
        {
            View view = this.BindingInflate(Resource.Layout.VaccineSchedulerLoginDialog, null);
            // This cancel button belongs to the login dialog. Its handler is attached below,
            // before InitLegendView reassigns _cancelBtn.
            _cancelBtn = view.FindViewById<ImageView>(Resource.Id.dialogCancel);
            ImageButton loginButton = view.FindViewById<ImageButton>(Resource.Id.vaccineSchedulerLoginButton);

            _loginDialog = new CustomAlertDialog(this, view);

            _cancelBtn.Click += (sender, e) =>
            {
                _loginDialog.Dismiss();
            };

            loginButton.Click += (sender, e) =>
            {
                Intent intent = new Intent(this, typeof(LoginConfirmView));
                // NewTask together with ClearTask replaces the current task, so this calendar and
                // the activities below it are removed when the login confirmation opens.
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                StartActivity(intent);

                _loginDialog.Dismiss();
            };
        }
    }
}
