/*
 * Shows the profile registration form in a web view inside a MvvmCross activity. OnCreate sets up
 * the web view, binds its HtmlString to the view model, and copies the view model's session ID and
 * access token into cookies. Each OnResume then passes the user's stored name, gender, address,
 * birth date and mail address to the view model to build the form. After each page load, injected
 * script reports the page's visible text inputs back through the FocusChange JavaScript interface
 * so the inherited keyboard toolbar can step between them. When the page navigates to the final
 * registration URL, loading stops and the view model is told to show the finish view.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content.PM;
using Android.Webkit;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Utils;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// Locked to portrait, and AdjustResize lets the window shrink when the soft keyboard opens so
    /// a focused input is not hidden behind it.
    /// </summary>
    [Activity(Name="garvidor.droid.views.LoginProfileWebView",Label = "プロフィール登録",
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public class LoginProfileWebView : MvxActionBarWithKeyBoradToolBarActivity
    {
        MvxWebView _webView;
        private CommonWebViewClient _client;
        /// <summary>
        /// Stays null until the final registration URL is intercepted in ShouldOverrideUrlLoad.
        /// </summary>
        protected CustomProgressDialog ProgressDialog;

        /// <summary>
        /// Cast with as, so this is null if the bound view model is of another type; the methods
        /// here assume it is a LoginProfileWebViewModel.
        /// </summary>
        protected LoginProfileWebViewModel LoginProfileWebViewModel => ViewModel as LoginProfileWebViewModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.CommonWebView);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.NavigationMode = Android.Support.V7.App.ActionBar.NavigationModeStandard;
            SupportActionBar.Elevation = 0;
            // InitWebView must run before OnResume, because LoadHtmlString relies on the
            // HtmlString binding created there to get the form into _webView.
            InitWebView();
            SetCookies();
            InitKeyboardToolBar ();
            // The inherited keyboard toolbar calls this with a bool flag, and the script returned
            // by GetFocusUpDownJs is run in the page.
            DoWebFocusChangeMethod = (bool flag) => {
                this.LoadJS(base.GetFocusUpDownJs(flag));
            };
            isWebViewPage = true;

        }
        protected override void OnResume ()
        {
            base.OnResume ();
            // Runs on every resume, so coming back to this activity rebuilds the form from the
            // view model's current values.
            LoadHtmlString();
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

        private void InitWebView ()
        {
            _webView = FindViewById<MvxWebView>(Resource.Id.CommonWebView_WebView);
            //setting
            _webView.Settings.UseWideViewPort = true;
            // JavaScript must be on for the focus-tracking script and for page calls into the
            // FocusChange interface.
            _webView.Settings.JavaScriptEnabled = true;
            _webView.Settings.LoadWithOverviewMode = true;
            _webView.Settings.SetSupportZoom (true);
            _webView.Settings.BuiltInZoomControls = true;
            _webView.Settings.DomStorageEnabled = true;
            _webView.Settings.DisplayZoomControls = false;
            // The client's two events route navigations to ShouldOverrideUrlLoad and finished
            // loads to OnLoadFinished.
            CommonWebViewClient webViewClient = new CommonWebViewClient(this);
            webViewClient.ShouldOverrideUrlLoad += ShouldOverrideUrlLoad;
            webViewClient.OnLoadFinished += OnLoadFinished;
            _webView.SetWebViewClient(webViewClient);
            CommonWebChromeClient client = new CommonWebChromeClient(this);
            _webView.SetWebChromeClient(client);
            // Exposes this activity to page script as window.FocusChange. Only the members marked
            // JavascriptInterface and exported, SetFocusTotalCount and InputTouch, can be called
            // from the page.
            _webView.AddJavascriptInterface(this, "FocusChange");
            var ws = _webView.Settings;
            // Appends a token to the default user agent, separated by "; ", instead of replacing
            // it.
            ws.UserAgentString = ws.UserAgentString + "; " + ValsatoDefine.LGVaccineScheduleUserAgent;
            //Bind
            var set = this.CreateBindingSet<LoginProfileWebView,LoginProfileWebViewModel>();
            // The form markup reaches the web view only through this binding to the view model's
            // HtmlString.
            set.Bind(_webView).For(x => x.HtmlString).To(vm => vm.HtmlString);
            set.Apply();
        }

        private void SetCookies()
        {
            // Each cookie is written only when its value is non-empty, and Sync runs after both so
            // they are stored before the page requests the site.
            CookieSyncManager.CreateInstance(this);
            if (!string.IsNullOrEmpty(LoginProfileWebViewModel._sessionIDForWEB))
            {
                CookieManager.Instance.SetCookie("https://www.health-portal.example/", "session_id=" + LoginProfileWebViewModel._sessionIDForWEB);
            }
            if (!string.IsNullOrEmpty(LoginProfileWebViewModel._accessTokenForWEB))
            {
                CookieManager.Instance.SetCookie("https://www.health-portal.example/", "AccessToken=" + LoginProfileWebViewModel._accessTokenForWEB);
            }
            CookieSyncManager.Instance.Sync();
        }
        
        /// <summary>
        /// Only an exact, case-insensitive match on the final registration URL is intercepted. A
        /// URL with anything appended, such as "?x=1", falls through unchanged.
        /// </summary>
        public void ShouldOverrideUrlLoad(object sender, WebViewEventArgs e)
        {
            //最終登録確認画面
            string url = "https://www.health-portal.example/Profileregister/Fin";
            if (e.Url.Equals(url, StringComparison.OrdinalIgnoreCase))
            {
                _webView.StopLoading();
                // The dialog is created only at this point, and its visibility then follows the
                // view model's IsConnecting.
                ProgressDialog = new CustomProgressDialog(this, "",true);
                var set = this.CreateBindingSet<LoginProfileWebView, LoginProfileWebViewModel>();
                set.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);
                set.Apply();
                LoginProfileWebViewModel.ShowFinishView();
                e.Result = true;
            }
            // Set for every URL, whether it matched or not.
            e.OpenWithBrowser = true;
        }

        /// <summary>
        /// The script relies on the page providing jQuery as $. It stores the visible text,
        /// textarea and password fields in window.focuslist, adds a click handler to each that
        /// reports its position through FocusChange.InputTouch, then reports the count through
        /// FocusChange.SetFocusTotalCount. For example, a page with three such fields reports 3,
        /// and clicking the second field reports 1.
        /// </summary>
        public void OnLoadFinished(object sender, WebViewEventArgs e)
        {
            //キーボードツールバー動作用フォーカスオブジェクト全体数と位置取得
            LoadJS("javascript:( function () { window.focuslist = $(\":text:visible,textarea:visible,:password:visible\");window.focusIndex = 0;for(var i =0;i<focuslist.length && focuslist[i];i++){$(focuslist[i]).click(function () { for (var a = 0; a < focuslist.length && focuslist[a]; a++) {if ($(this)[0] == $(focuslist[a])[0]) {window.FocusChange.InputTouch(a);}}});}window.FocusChange.SetFocusTotalCount(focuslist.length);} ) ()");
            // Each new page starts the toolbar's focus position at the first field.
            changeFocusIndex = 0;
        }

        private void LoadHtmlString()
        {
            string name = LoginProfileWebViewModel.Name;
            // The gender enum is passed as its integer value.
            int loginGender = (int)LoginProfileWebViewModel.LoginGender;
            string zipCode = LoginProfileWebViewModel.ZipCode;
            string address = LoginProfileWebViewModel.Address;
            // The birth date is split into separate integers for year, month (1 to 12) and day.
            int birtDayYear = LoginProfileWebViewModel.BirthDayTime.Year;
            int birtDayMonth = LoginProfileWebViewModel.BirthDayTime.Month;
            int birtDayDay = LoginProfileWebViewModel.BirthDayTime.Day;
            string mailAddress = LoginProfileWebViewModel.MailAddress;
            string url = "https://www.health-portal.example/Profileregister/Input";
            // The view model receives the target URL and every field; the web view changes only
            // when the view model updates HtmlString.
            LoginProfileWebViewModel.LoadTemplateView (url, name, loginGender, zipCode, address, birtDayYear, birtDayMonth, birtDayDay, mailAddress);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The up button steps back through web history first and closes the activity only when
            // there is no earlier page. Other menu items return false without calling the base
            // implementation.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                if (_webView.CanGoBack())
                {
                    _webView.GoBack();
                }
                else
                {
                    Finish();
                }
                return true;
            }
            return false;
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Same back behaviour for the hardware Back key. Repeated events from a held key, and
            // all other keys, return false without reaching base.OnKeyDown.
            if (keyCode == Keycode.Back && e.RepeatCount == 0)
            {
                if (_webView.CanGoBack())
                {
                    _webView.GoBack();
                }
                else
                {
                    Finish();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Android calls JavaScript interface methods on a background thread rather than the UI
        /// thread; this one only stores the count.
        /// </summary>
        [Android.Webkit.JavascriptInterface]
        [Java.Interop.Export("SetFocusTotalCount")]
        public void SetFocusTotalCount(int jsResult)
        {
            changeFocusTotalCount = jsResult;
        }

        [Android.Webkit.JavascriptInterface]
        [Java.Interop.Export("InputTouch")]
        public void InputTouch(int jsResult)
        {
            changeFocusIndex = jsResult;
        }

        public void LoadJS(string jsString)
        {
            // EvaluateJavascript exists from KitKat (API 19); older versions run the script by
            // loading it as a javascript: URL, which is why the injected strings carry that
            // prefix. Under EvaluateJavascript the prefix parses as a statement label, so the same
            // string works on both paths.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Kitkat)
            {
                _webView.EvaluateJavascript(jsString, null);
            }
            else
            {
                _webView.LoadUrl(jsString);
            }
        }
    }
}
