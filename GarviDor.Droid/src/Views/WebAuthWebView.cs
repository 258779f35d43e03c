/*
 * Hosts a web sign-in page in a web view and hands the resulting session back to the app. OnCreate
 * binds a progress dialog to the view model's IsConnecting, sets up the web view, and writes any
 * session ID and access token the view model already holds into cookies; only after that does it
 * load the view model's Url. ShouldOverrideUrlLoad watches navigation. When the page reaches the
 * profile input URL, or a home or dashboard URL, it stops loading and reads session_id and
 * AccessToken back from the cookie store. The values go to the view model for profile registration
 * in the first case and login data sync in the others. After each load, the same injected script
 * used on the profile screen feeds input positions to the inherited keyboard toolbar.
 */
using System;
using System.Linq;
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
    [Activity(Name="bribevio.droid.views.WebAuthWebView",Label = "",
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize)]
    public class WebAuthWebView : MvxActionBarWithKeyBoradToolBarActivity
    {
        MvxWebView _webView;
        protected CustomProgressDialog ProgressDialog;

        /// <summary>
        /// Cast with as; the methods here assume the bound view model is a WebAuthWebViewModel.
        /// </summary>
        protected WebAuthWebViewModel WebAuthWebViewModel => ViewModel as WebAuthWebViewModel;

        /// <summary>
        /// These two fields are filled only on the profile input redirect. They start null and keep
        /// their last values if a later cookie lacks either name.
        /// </summary>
        private string _accessTokenForWEB;//cookie用
        private string _sessionIDForWEB;//cookie用

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.CommonWebView);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.NavigationMode = Android.Support.V7.App.ActionBar.NavigationModeStandard;
            SupportActionBar.Elevation = 0;
            // The same title string is reported through GAManager.SendScreen after the page starts
            // loading.
            SupportActionBar.Title = WebAuthWebViewModel.WebAuthWebViewTitle;
            //CustomProgressDialogインスタンス化
            ProgressDialog = new CustomProgressDialog(this,"",true);
            //Bind
            var set = this.CreateBindingSet<WebAuthWebView, WebAuthWebViewModel>();
            // Bound before the first page load, so the dialog's visibility follows IsConnecting
            // from the start.
            set.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);
            set.Apply();
            InitWebView();
            // Cookies are written before LoadPage so the first request already carries them.
            SetCookies();
            LoadPage();
            GAManager.SendScreen(WebAuthWebViewModel.WebAuthWebViewTitle);
            InitKeyboardToolBar ();
            DoWebFocusChangeMethod = (bool flag) => {
                this.LoadJS(base.GetFocusUpDownJs(flag));
            };
            isWebViewPage = true;

        }
        protected override void OnResume ()
        {
            base.OnResume ();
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
            _webView.Settings.JavaScriptEnabled = true;
            _webView.Settings.LoadWithOverviewMode = true;
            _webView.Settings.SetSupportZoom (true);
            _webView.Settings.BuiltInZoomControls = true;
            _webView.Settings.DomStorageEnabled = true;
            _webView.Settings.DisplayZoomControls = false;
            CommonWebViewClient webViewClient = new CommonWebViewClient(this);
            webViewClient.ShouldOverrideUrlLoad += ShouldOverrideUrlLoad;
            // Finished loads go to OnPageFinished and navigations to ShouldOverrideUrlLoad.
            webViewClient.OnLoadFinished += OnPageFinished;
            _webView.SetWebViewClient(webViewClient);
            CommonWebChromeClient client = new CommonWebChromeClient(this);
            _webView.SetWebChromeClient(client);
            _webView.AddJavascriptInterface(this, "FocusChange");
            var ws = _webView.Settings;
            ws.UserAgentString = ws.UserAgentString + "; " + ValsatoDefine.LGVaccineScheduleUserAgent;
        }

        //取得したセッションIDをクッキーに保存
        private void SetCookies()
        {
            // Each cookie is written only when the view model's value is non-empty.
            CookieSyncManager.CreateInstance(this);
            if (!string.IsNullOrEmpty(WebAuthWebViewModel.SessionIDForWEB))
            {
                CookieManager.Instance.SetCookie("https://www.health-portal.example/", "session_id=" + WebAuthWebViewModel.SessionIDForWEB);
            }
            if (!string.IsNullOrEmpty(WebAuthWebViewModel.AccessTokenForWEB))
            {
                CookieManager.Instance.SetCookie("https://www.health-portal.example/", "AccessToken=" + WebAuthWebViewModel.AccessTokenForWEB);
            }
            CookieSyncManager.Instance.Sync();
        }


        public void OnPageFinished(object sender, WebViewEventArgs e)
        {
            // Same focus-tracking script as on the profile screen: it collects the visible inputs
            // and reports their count and any clicked position through FocusChange.
            LoadJS("javascript:( function () { window.focuslist = $(\":text:visible,textarea:visible,:password:visible\");window.focusIndex = 0;for(var i =0;i<focuslist.length && focuslist[i];i++){$(focuslist[i]).click(function () { for (var a = 0; a < focuslist.length && focuslist[a]; a++) {if ($(this)[0] == $(focuslist[a])[0]) {window.FocusChange.InputTouch(a);}}});}window.FocusChange.SetFocusTotalCount(focuslist.length);} ) ()");
            // Resets the toolbar to the first field after each page.
            changeFocusIndex = 0;
        }
                    
        /// <summary>
        /// URL制御
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        public void ShouldOverrideUrlLoad(object sender, WebViewEventArgs e)
        {
            //WEBからアプリへ遷移
            if (e.Url.Equals("https://www.health-portal.example/Profileregister/Input", StringComparison.OrdinalIgnoreCase))
            {
                // Reached on an exact, case-insensitive match of the profile input URL. Loading
                // stops, the session is taken from cookies, and the view model moves on to profile
                // registration.
                _webView.StopLoading();
                //cookieからセッションIDを取得し、保存
                string cookieValue = CookieManager.Instance.GetCookie(e.Url);
                // Parsing runs only when the cookie string contains both names. Otherwise the
                // values already held are passed on, which are null if nothing was parsed before.
                if (!string.IsNullOrEmpty(cookieValue) &&
                    cookieValue.Contains("session_id") &&
                    cookieValue.Contains("AccessToken"))
                {
                    // Splitting on ";" and taking everything after the first "=" turns
                    // "session_id=abc; AccessToken=xyz" into "abc" and "xyz"; the leading space of
                    // the second pair goes away with the name. A value that contains "=" keeps its
                    // later "=" characters.
                    string[] strArray = cookieValue.Split(new string [] { ";" }, StringSplitOptions.None);
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        if (strArray[i].Contains("session_id"))
                        {
                            var sessionID = strArray[i].Substring(strArray[i].IndexOf("=", StringComparison.OrdinalIgnoreCase) + 1);
                            // Stored in both the field and the view model; ShowProfileLoginView is
                            // passed the fields.
                            _sessionIDForWEB = sessionID;
                            WebAuthWebViewModel.SessionIDForWEB = sessionID;
                        }
                        if (strArray[i].Contains("AccessToken"))
                        {
                            var accessToken = strArray[i].Substring(strArray[i].IndexOf("=", StringComparison.OrdinalIgnoreCase) + 1);
                            _accessTokenForWEB = accessToken;
                            WebAuthWebViewModel.AccessTokenForWEB = accessToken;
                        }
                    }
                }
                // Called even when no cookie was parsed.
                WebAuthWebViewModel.ShowProfileLoginView(_sessionIDForWEB,_accessTokenForWEB);
            }
            else if (e.Url.Equals("https://www.health-portal.example/home/index", StringComparison.OrdinalIgnoreCase)
                     || e.Url.StartsWith("https://www.health-portal.example/fetusdashboard/index", StringComparison.OrdinalIgnoreCase)
                     || e.Url.StartsWith("https://www.health-portal.example/infantdashboard/index", StringComparison.OrdinalIgnoreCase))
            {
                // The home URL must match exactly, but the two dashboard URLs match by prefix, so
                // query strings or sub-paths after them are also intercepted.
                _webView.StopLoading();
                //cookieからセッションIDを取得し、保存
                string cookieValue = CookieManager.Instance.GetCookie(e.Url);
                if (!string.IsNullOrEmpty(cookieValue) &&
                    cookieValue.Contains("session_id") &&
                    cookieValue.Contains("AccessToken"))
                {
                    string[] strArray = cookieValue.Split(new string [] { ";" }, StringSplitOptions.None);
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        if (strArray[i].Contains("session_id"))
                        {
                            var sessionID = strArray[i].Substring(strArray[i].IndexOf("=", StringComparison.OrdinalIgnoreCase) + 1);
                            // Only the view model is updated here; the private fields keep their
                            // values.
                            WebAuthWebViewModel.SessionIDForWEB = sessionID;
                        }
                        if (strArray[i].Contains("AccessToken"))
                        {
                            var accessToken = strArray[i].Substring(strArray[i].IndexOf("=", StringComparison.OrdinalIgnoreCase) + 1);
                            WebAuthWebViewModel.AccessTokenForWEB = accessToken;
                        }
                    }

                }
                // Passes whatever the view model now holds, which may still be the values it had
                // before this navigation if parsing was skipped.
                WebAuthWebViewModel.LoginDataSync(WebAuthWebViewModel.SessionIDForWEB, WebAuthWebViewModel.AccessTokenForWEB);
            }
            // Set to false for every URL, intercepted or not.
            e.OpenWithBrowser = false;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Same as the hardware Back key below: go back in web history if possible, otherwise
            // close the activity.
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
            // Repeated events from a held key, and all other keys, return false without reaching
            // base.OnKeyDown.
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

        protected void LoadPage()
        {
            // Loaded once from OnCreate after the cookies are written; OnResume does not reload
            // it.
            var url = WebAuthWebViewModel.Url;
            _webView.LoadUrl(url);
        }
        [Android.Webkit.JavascriptInterface]
        [Java.Interop.Export("SetFocusTotalCount")]
        public void SetFocusTotalCount(int jsResult)
        {
            // Called from page script on a background thread; it only stores the count.
            changeFocusTotalCount = jsResult;
        }

        [Android.Webkit.JavascriptInterface]
        [Java.Interop.Export("InputTouch")]
        public void InputTouch(int jsResult)
        {
            // The index is the field's position in window.focuslist, starting at 0.
            changeFocusIndex = jsResult;
        }

        public void LoadJS(string jsString)
        {
            // Same version switch as on the profile screen: EvaluateJavascript from KitKat on, a
            // javascript: URL load before that.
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
