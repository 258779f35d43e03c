/*
 * Hosts the web login and registration flow in a WebView and hands control back to the native view
 * model when certain pages are reached. OnCreate binds the progress dialog to IsConnecting, then
 * sets up the WebView, seeds the session_id and AccessToken cookies from the view model, and loads
 * the start page, in that order, so the first request already carries the cookies.
 * ShouldOverrideUrlLoad watches each navigation, updates the title, and on final pages pulls both
 * cookies back into the view model before calling its login or navigation methods. After each page
 * loads, an injected script tracks the page's visible inputs and reports focus changes through the
 * exported JavaScript methods into the inherited focus counters that the keyboard toolbar uses.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Runtime;
using Android.Content;
using Android.Webkit;
using Android.Content.PM;

using MvvmCross.Binding.BindingContext;
using GarviDor.Droid.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Core.Enums;
using Acr.Settings;
using Java.Interop;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// The fixed Name gives the activity a stable Java class name instead of a generated one.
    /// </summary>
    [Activity(Name = "garvidor.droid.views.WebLoginView"
              , Label = "メールアドレス　登録"
              , WindowSoftInputMode = SoftInput.AdjustResize  // KeyBoradをLayoutに被さないことを指す
              , ScreenOrientation = ScreenOrientation.Portrait
              )]
    public class WebLoginView : MvxActionBarWithKeyBoradToolBarActivity
    {
        private MvxWebView _webView;
        /// <summary>
        /// Its visibility follows the view model's IsConnecting through the binding set up in
        /// OnCreate.
        /// </summary>
        protected CustomProgressDialog ProgressDialog;

        protected GarviDor.Core.ViewModels.WebLoginViewModel WebLoginViewModel => ViewModel as GarviDor.Core.ViewModels.WebLoginViewModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.CommonWebView);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.NavigationMode = ActionBarNavigationMode.Standard;
            SupportActionBar.Elevation = 0;

            SupportActionBar.Title = WebLoginViewModel.WebLoginViewTitle;

            ProgressDialog = new CustomProgressDialog(this, string.Empty, true, false);

            var set = this.CreateBindingSet<WebLoginView, GarviDor.Core.ViewModels.WebLoginViewModel>();

            // The dialog shows while IsConnecting is true and hides when it turns false; nothing
            // is bound until Apply runs.
            set.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);

            set.Apply();

            InitWebView();

            SetCookies();

            LoadPage();

            GAManager.SendScreen(WebLoginViewModel.WebLoginViewTitle);

            InitKeyboardToolBar();
            // When the inherited keyboard toolbar asks to move focus, the script from
            // GetFocusUpDownJs for that direction flag runs in the page.
            DoWebFocusChangeMethod = (flag) => { LoadJS(GetFocusUpDownJs(flag)); };
            isWebViewPage = true;
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Start and finish analytics calls pair with the activity's visible lifetime.
            GAManager.SendStartScreen(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            GAManager.SendFinishScreen(this);
        }

        private void InitWebView()
        {
            _webView = FindViewById<MvxWebView>(Resource.Id.CommonWebView_WebView);

            _webView.Settings.UseWideViewPort = true;
            // JavaScript must be on for the injected focus-tracking script and the exposed
            // FocusChange interface to work.
            _webView.Settings.JavaScriptEnabled = true;
            _webView.Settings.LoadWithOverviewMode = true;
            _webView.Settings.SetSupportZoom(true);
            _webView.Settings.BuiltInZoomControls = true;
            _webView.Settings.DomStorageEnabled = true;
            _webView.Settings.DisplayZoomControls = false;

            CommonWebViewClient webViewClient = new CommonWebViewClient(this);
            webViewClient.ShouldOverrideUrlLoad += ShouldOverrideUrlLoad;
            webViewClient.OnLoadFinished += OnPageFinished;
            _webView.SetWebViewClient(webViewClient);

            CommonWebChromeClient webChromeClient = new CommonWebChromeClient(this);
            _webView.SetWebChromeClient(webChromeClient);

            // Exposes this activity's exported methods to page scripts as window.FocusChange,
            // which the script injected in OnPageFinished calls.
            _webView.AddJavascriptInterface(this, "FocusChange");

            // Adds the app's marker to the WebView's default user agent instead of replacing it.
            _webView.Settings.UserAgentString += "; " + ValsatoDefine.LGVaccineScheduleUserAgent;
        }

        private void SetCookies()
        {
            // The sync manager instance must exist before Sync is called below.
            CookieSyncManager.CreateInstance(this);

            if (!string.IsNullOrEmpty(WebLoginViewModel.SessionIDForWEB))
            {
                // Each cookie is set only when its value is non-empty, so a missing value leaves
                // any existing cookie in place.
                CookieManager.Instance.SetCookie("https://www.parent-child-portal.example/", "session_id=" + WebLoginViewModel.SessionIDForWEB);
            }

            if (!string.IsNullOrEmpty(WebLoginViewModel.AccessTokenForWEB))
            {
                CookieManager.Instance.SetCookie("https://www.parent-child-portal.example/", "AccessToken=" + WebLoginViewModel.AccessTokenForWEB);
            }

            CookieSyncManager.Instance.Sync();
        }

        /// <summary>
        /// Finished page.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        public void OnPageFinished(object sender, WebViewEventArgs e)
        {
            // The script uses jQuery's $ from the loaded page to collect visible text, textarea
            // and password inputs in document order, reports the tapped one's index to InputTouch,
            // and reports the total count to SetFocusTotalCount.
            LoadJS("javascript:" +
                   "(" +
                   "function () " +
                   "{ " +
                        "window.focuslist = $(\":text:visible,textarea:visible,:password:visible\");" +
                        "window.focusIndex = 0;" +
                        "for(var i =0;i<focuslist.length && focuslist[i];i++){" +
                            "$(focuslist[i]).click(function () " +
                            "{ " +
                                "for (var a = 0; a < focuslist.length && focuslist[a]; a++) {" +
                                    "if ($(this)[0] == $(focuslist[a])[0]) {" +
                                        "window.FocusChange.InputTouch(a);" +
                                    "}" +
                                "}" +
                            "});" +
                        "}" +
                        "window.FocusChange.SetFocusTotalCount(focuslist.length);" +
                   "}" +
                   ")" +
                   "()"
                  );
            // Resets to the first input on each new page, so an index from the previous page does
            // not carry over.
            changeFocusIndex = 0;
        }

        /// <summary>
        /// Every navigation passes through here; the checks are separate ifs, so one URL can
        /// trigger more than one of them.
        /// </summary>
        public void ShouldOverrideUrlLoad(object sender, WebViewEventArgs e)
        {
            if (e.Url.StartsWith("https://www.parent-child-portal.example/OriginalId/Register", StringComparison.OrdinalIgnoreCase))
            {
                SupportActionBar.Title = "メールアドレス 登録";
            }

            if (e.Url.StartsWith("https://www.parent-child-portal.example/OriginalId/ConfirmSignUp", StringComparison.OrdinalIgnoreCase))
            {
                GAManager.SendEvent("メールアドレス 登録", "タップ", "認証メール送信", null);
                SupportActionBar.Title = "認証コードの入力";
            }

            if (e.Url.StartsWith("https://www.parent-child-portal.example/login/next", StringComparison.OrdinalIgnoreCase))
            {
                // Loading is stopped so the web page does not continue once the native login takes
                // over.
                WebLoginViewModel.GotoNativeLogin();
                _webView.StopLoading();
            }

            // On the registered-guide page, a stored IsFromNewAccountKey of false (the default)
            // calls ExistAccountCreateGuestAccountAsync, and true calls CreateGuestAccountAsync.
            if (e.Url.StartsWith("https://www.parent-child-portal.example/OriginalId/GuideRegistered", StringComparison.OrdinalIgnoreCase) && Settings.Local.Get<bool>("IsFromNewAccountKey", false) == false)
            {
                //TOPIC認証
                _webView.StopLoading();
                WebLoginViewModel.ExistAccountCreateGuestAccountAsync();
            }
            else if (e.Url.StartsWith("https://www.parent-child-portal.example/OriginalId/GuideRegistered", StringComparison.OrdinalIgnoreCase))
            {
                //TOPIC認証
                _webView.StopLoading();
                WebLoginViewModel.CreateGuestAccountAsync();
            }

            // The home page and the two completion pages must match exactly (the two completion
            // pages also case-sensitively), so a query string stops a match; the dashboards and
            // profile input match by prefix.
            if (e.Url.Equals("https://www.parent-child-portal.example/home/index", StringComparison.OrdinalIgnoreCase) ||
                e.Url.StartsWith("https://www.parent-child-portal.example/fetusdashboard/index",StringComparison.OrdinalIgnoreCase) ||
                e.Url.StartsWith("https://www.parent-child-portal.example/infantdashboard/index",StringComparison.OrdinalIgnoreCase) ||
                e.Url.Equals("https://www.parent-child-portal.example/OriginalId/RegisterFin") || //両親学級Webの登録完了
                e.Url.Equals("https://www.parent-child-portal.example/Profileregister/Fin") || //ホッとトピック新規登録
                e.Url.StartsWith("https://www.parent-child-portal.example/Profileregister/Input", StringComparison.OrdinalIgnoreCase)) //プロフィール登録
            {
                _webView.StopLoading();
                string cookies = CookieManager.Instance.GetCookie(e.Url);
                // Tokens are read only if both names appear, e.g. "session_id=abc;
                // AccessToken=xyz" splits into two parts and stores "abc" and "xyz", each value
                // being the text after the part's first '='.
                if (!string.IsNullOrEmpty(cookies) && cookies.Contains("session_id") && cookies.Contains("AccessToken"))
                {
                    string[] arrays = cookies.Split(';');
                    for (int i = 0; i < arrays.Length; i++)
                    {
                        if (arrays[i].Contains("session_id"))
                        {
                            string session_id = arrays[i].Substring(arrays[i].IndexOf("=", StringComparison.OrdinalIgnoreCase) + 1);
                            WebLoginViewModel.SessionIDForWEB = session_id;
                        }
                        if (arrays[i].Contains("AccessToken"))
                        {
                            string accessToken = arrays[i].Substring(arrays[i].IndexOf("=", StringComparison.OrdinalIgnoreCase) + 1);
                            WebLoginViewModel.AccessTokenForWEB = accessToken;
                        }
                    }
                }

                // The two completion pages sync login toward the profile-finish view, profile
                // input goes to the main or register view based on _isNewAccount, and the other
                // final pages sync toward the main view.
                if (e.Url.Equals("https://www.parent-child-portal.example/OriginalId/RegisterFin") || e.Url.Equals("https://www.parent-child-portal.example/Profileregister/Fin"))
                {
                    WebLoginViewModel.LoginDataSync(WebLoginViewModel.SessionIDForWEB, WebLoginViewModel.AccessTokenForWEB, "loginProfileFinishView", false);
                }
                else if (e.Url.StartsWith("https://www.parent-child-portal.example/Profileregister/Input", StringComparison.OrdinalIgnoreCase))
                {
                    if (WebLoginViewModel._isNewAccount)
                    {
                        WebLoginViewModel.GotoNativeMainViewAsync();
                    }
                    else
                    {
                        WebLoginViewModel.GotoNativeRegisterView(); //人数変更の遷移の場合
                    }
                }
                else
                {
                    WebLoginViewModel.LoginDataSync(WebLoginViewModel.SessionIDForWEB, WebLoginViewModel.AccessTokenForWEB, "mainView", false);
                }
                e.Result = true;
            }

            // Set on every navigation, whichever branch ran.
            e.OpenWithBrowser = false;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // The up button steps back through the web history first and closes the activity
                // only when there is no history left; the title returns to the view model's title
                // because URL checks may have changed it.
                if (_webView.CanGoBack())
                {
                    _webView.GoBack();
                    SupportActionBar.Title = WebLoginViewModel.WebLoginViewTitle;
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
        /// Hardware key down listenner
        /// </summary>
        /// <param name="keyCode">Key code.</param>
        /// <param name="e">Event.</param>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // RepeatCount 0 limits this to the first back press, so holding the key does not step
            // back several pages.
            if (keyCode == Keycode.Back && e.RepeatCount == 0)
            {
                if (_webView.CanGoBack())
                {
                    _webView.GoBack();
                    SupportActionBar.Title = WebLoginViewModel.WebLoginViewTitle;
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
            string url;
            // Any LoginType except 3 loads the view model's URL; type 3 loads a fixed login page
            // with an AppCode header.
            if (WebLoginViewModel.LoginType != 3)
            {
                url = WebLoginViewModel.WebViewUrl();
                _webView.LoadUrl(url);
                return;
            }

            var headers = new Dictionary<string, string>();
            headers.Add("AppCode", "TOPICAuthorizeAPP");
            // Extra headers go only with this first request, not with later navigations.
            _webView.LoadUrl("https://www.parent-child-portal.example/login/UidLoginForApp", headers);
        }

        /// <summary>
        /// js内のfocusタグ総数
        /// </summary>
        /// <param name="jsResult">Js result.</param>
        [Android.Webkit.JavascriptInterface]
        [Export("SetFocusTotalCount")]
        public void SetFocusTotalCount(int jsResult)
        {
            // Stores how many inputs the page script found, for the inherited focus navigation.
            changeFocusTotalCount = jsResult;
        }

        /// <summary>
        /// js内の特定focusタグが選ばれた時、index処理
        /// </summary>
        /// <param name="jsResult">Js result.</param>
        [Android.Webkit.JavascriptInterface]
        [Export("InputTouch")]
        public void InputTouch(int jsResult)
        {
            // Called from page script when an input is tapped, keeping the inherited focus index
            // in step with the page.
            changeFocusIndex = jsResult;
        }

        public void LoadJS(string jsString)
        {
            // EvaluateJavascript exists from KitKat on; older devices run the script as a
            // "javascript:" URL, which is why scripts passed here carry that prefix.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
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
