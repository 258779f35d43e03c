/*
 * Runs a WebView inside a fragment, sets it up, and reacts to page navigation by clearing session
 * data or opening the login screen. A subclass assigns WebView and then calls InitWebView before
 * anything loads. InitWebView configures the view, routes the page client's events to the virtual
 * handlers below, extends the user agent, exposes JavaScript bridges and seeds session cookies
 * from the view model. The lifecycle overrides forward resume and pause to the WebView, save
 * cookies on stop and dismiss the progress dialog on destroy. The _openWithBrowser flag is shared
 * state: OnLoadStarted sets it from the URL, and ShouldOverrideUrlLoad copies it into each
 * override event.
 */
using Android.Graphics;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Widget;
using System;
using Xamarin.Auth;
using Java.Interop;
using Android.Webkit;
using GarviDor.Core.ViewModels;
using GarviDor.Core.ViewModels.Common;
using GarviDor.ViewModels.Common;
using ZXing.Mobile;
using Xamarin.Facebook.Login.Widget;
using ZXing.Common;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using Android.Gms.Common.Apis;
using Android.Gms.Common;
using Android.Gms.Auth.Api.SignIn;
using GarviDor.Droid.Utils;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// 差替え可能な子画面部分のWebビュー
    /// </summary>
    public class BaseValsatoSubWebView : BaseMvxFragment
    {
        /// <summary>
        /// MvxWebView
        /// </summary>
        protected MvxWebView WebView;

        /// <summary>
        /// WebViewClient
        /// </summary>
        protected CommonWebViewClient WebViewClient;
        /// <summary>
        /// _chromeClient
        /// </summary>
        protected CommonWebChromeClient _chromeClient;
        /// <summary>
        /// _imageUploadHelper
        /// </summary>
        protected ImageUploadHelper _imageUploadHelper;

        /// <summary>
        /// Appended to the WebView user agent in InitWebView so that loaded pages can tell they are
        /// shown inside the app.
        /// </summary>
        public static readonly string IMAGEUPLOAD_USERAGENT = "ValsatoWebview";
        public const int RC_SIGN_IN = 9001;
        /// <summary>
        /// OnLoadStarted turns this off on the login page and back on for other pages on the portal
        /// host. ShouldOverrideUrlLoad copies it into every override event.
        /// </summary>
        public bool _openWithBrowser = true;

        /// <summary>
        /// Typed view of ViewModel. InitWebView, SetCookies, OnStop and the URL handlers all read
        /// session data and call reset methods through it.
        /// </summary>
        private GarviDor.ViewModels.Common.BaseMainViewModel BaseMainViewModel => ViewModel as GarviDor.ViewModels.Common.BaseMainViewModel;

        /// <summary>
        /// The chrome client and the image upload helper receive two different request codes, so
        /// their requests can be told apart.
        /// </summary>
        public static int REQUESTCODE_OTHER = 20001;
        public static int REQUESTCODE_KITKAT = 30001;

        public override void OnResume()
        {
            base.OnResume();
            // The WebView is paused and resumed together with the fragment.
            WebView.OnResume();
        }
        public override void OnPause()
        {
            base.OnPause();
            WebView.OnPause();
        }

        public override void OnStop()
        {
            base.OnStop();
            // Cookies are saved through the helper, together with the view model, each time the
            // fragment stops.
            CookieManagerUtil.SaveCookies(Activity,BaseMainViewModel);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // WebViewClient only exists after InitWebView has run, so the null check covers a
            // fragment destroyed before setup.
            if (WebViewClient != null)
                WebViewClient.DismissProgressDialog();
        }

        public void InitWebView()
        {
            // With a wide viewport and overview mode, pages are laid out at their own width and
            // then zoomed out to fit. Pinch zoom is allowed, but the on-screen zoom buttons stay
            // hidden.
            WebView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.NarrowColumns);
            WebView.Settings.UseWideViewPort = true;
            WebView.Settings.JavaScriptEnabled = true;
            WebView.Settings.LoadWithOverviewMode = true;
            WebView.Settings.SetSupportZoom(true);
            WebView.Settings.BuiltInZoomControls = true;
            WebView.Settings.DomStorageEnabled = true;
            WebView.Settings.DisplayZoomControls = false;

            // The client's load events go to the virtual handlers in this class, and subclasses
            // can override them.
            WebViewClient = new CommonWebViewClient(Activity);
            WebViewClient.OnLoadFinished += OnPageFinished;
            WebViewClient.ShouldOverrideUrlLoad += ShouldOverrideUrlLoad;
            WebViewClient.OnLoadStarted += OnLoadStarted;
            WebViewClient.UpdateVisitedHistory += UpdateVisitedHistory;
            WebView.SetWebViewClient(WebViewClient);
            // The chrome client's file requests accept images only and use REQUESTCODE_OTHER.
            _chromeClient = new CommonWebChromeClient(Activity);
            _chromeClient.RequestCode = REQUESTCODE_OTHER;
            _chromeClient.AcceptType = "image/*";
            WebView.SetWebChromeClient(_chromeClient);

            var versionNameString = BaseMainViewModel.GetAppVersion();
            var webSettings = WebView.Settings;
            // The existing user agent is kept and extended. Example with version 1.2.0: "...;
            // ValsatoWebview; AppVersion:1.2.0;".
            webSettings.UserAgentString = webSettings.UserAgentString + "; " + IMAGEUPLOAD_USERAGENT + "; AppVersion:"+ versionNameString + ";";

            // Page scripts reach the upload helper as window.app, and its requests use
            // REQUESTCODE_KITKAT.
            _imageUploadHelper = new ImageUploadHelper(Activity, WebView);
            _imageUploadHelper.RequestCode = REQUESTCODE_KITKAT;
            WebView.AddJavascriptInterface(_imageUploadHelper, "app");

            // The fragment itself is exposed under two names. The focus script injected in
            // OnPageFinished calls window.FocusChange.InputTouch and SetFocusTotalCount.
            WebView.AddJavascriptInterface(this, "FocusChange");
            WebView.AddJavascriptInterface(this, "showHtml");

            // Cookies are seeded last, after the clients and bridges are in place and before any
            // page is loaded.
            SetCookies();
        }

        /// <summary>
        /// セッション情報をクッキーとしてWebViewに設定する
        /// </summary>
        private void SetCookies()
        {
            // クッキーの値をWebViewに設定します。
            CookieSyncManager.CreateInstance(Activity);

            // A cookie is written only when its value is non-empty, so a missing session ID or
            // token leaves any existing cookie for the host untouched.
            if (!string.IsNullOrEmpty(BaseMainViewModel.SessionIDForWEB))
                CookieManager.Instance.SetCookie("https://www.portal.example/", "session_id=" + BaseMainViewModel.SessionIDForWEB);
            if (!string.IsNullOrEmpty(BaseMainViewModel.AccessTokenForWEB))
                CookieManager.Instance.SetCookie("https://www.portal.example/", "AccessToken=" + BaseMainViewModel.AccessTokenForWEB);



            // Sync pushes the cookies set above into the store.
            CookieSyncManager.Instance.Sync();
        }

        /// <summary>
        /// Load page by URL or html string
        /// </summary>
        protected virtual void LoadPage()
        {

        }

        /// <summary>
        /// Runs after every page load. The first script uses the page's jQuery to collect visible
        /// text, textarea and password inputs into window.focuslist. On each click it reports the
        /// tapped field's index through FocusChange.InputTouch, and it then reports the total
        /// count. The second script installs the shared event listeners.
        /// </summary>
        protected virtual void OnPageFinished(object sender, WebViewEventArgs e)
        {
            //フォーカスイベント
            LoadJS("javascript:( function () { window.focuslist = $(\":text:visible,textarea:visible,:password:visible\");window.focusIndex = 0;for(var i =0;i<focuslist.length && focuslist[i];i++){$(focuslist[i]).click(function () { for (var a = 0; a < focuslist.length && focuslist[a]; a++) {if ($(this)[0] == $(focuslist[a])[0]) {window.FocusChange.InputTouch(a);}}});}window.FocusChange.SetFocusTotalCount(focuslist.length);} ) ()");
            //標準メソッドの設定
            LoadJS(Core.Manager.DataSyncManager.JSCodeForSetEventListener);

        }

        protected virtual void UpdateVisitedHistory(object sender, WebViewEventArgs e)
        {

        }

        protected virtual void ShouldOverrideUrlLoad(object sender, WebViewEventArgs e)
        {
            // Every URL starts with the current flag; the branches below may also mark the load as
            // handled.
            e.OpenWithBrowser = _openWithBrowser;

            // Suffix checks run before prefix checks. Any URL ending in "logout", including the
            // portal's logout and forced_logout paths without a query, therefore takes this first
            // branch and only clears cookies and data.
            if (e.Url.EndsWith("logout", StringComparison.OrdinalIgnoreCase))
            {
                CookieManagerUtil.RemoveCookies(Activity);
                BaseMainViewModel.RestoreAllData();
            }
            //メルマガリンク関連処理
            else if (e.Url.EndsWith("&valsato_advertising_link=true", StringComparison.OrdinalIgnoreCase))
            {
                // Result is set to true to mark this URL as handled here.
                e.Result = true;

                // The marker suffix is cut off before the confirm dialog is shown. For example, a
                // link ".../news?id=3" followed by the marker yields ".../news?id=3". If the URL
                // is nothing but the marker, the index is 0 and no dialog is shown.
                int forIndex = e.Url.LastIndexOf("&valsato_advertising_link=true", StringComparison.OrdinalIgnoreCase);
                if (forIndex > 0)
                {
                    WebViewClient.ShowConfirmDialog(e.Url.Substring(0, forIndex));
                }
            }
            else if (e.Url.EndsWith("profiledeleter/fin", StringComparison.OrdinalIgnoreCase))
            {
                // アカウント削除完了画面
                BaseMainViewModel.RestoreAllData();
                // Unlike plain logout, account deletion also drops the stored login type.
                BaseMainViewModel.RemoveOldLoginType();
                CookieManagerUtil.RemoveCookies(Activity);
            }
            else if (e.Url.StartsWith("https://www.portal.example/login", StringComparison.OrdinalIgnoreCase))
            {
                BaseMainViewModel.RestoreAllData();
                CookieManagerUtil.RemoveCookies(Activity);

                // NewTask with ClearTask opens the login confirm screen as a fresh task and
                // removes the current activities.
                var intent = new Intent(Activity, typeof(LoginConfirmView));
                intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                StartActivity(intent);
            }
            else if (e.Url.StartsWith("https://www.portal.example/logout", StringComparison.OrdinalIgnoreCase) || e.Url.StartsWith("https://www.portal.example/forced_logout", StringComparison.OrdinalIgnoreCase))
            {
                //強制ログアウト時にだけCookieManagerUtil.UpdateCookieを行う。
                CookieManagerUtil.UpdateCookie(Activity);
            }
        }
        /// <summary>
        /// Url load started.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event Arguments.</param>
        public virtual void OnLoadStarted(object sender, WebViewEventArgs e)
        {
            // Contains, unlike the prefix test below, also matches URLs that carry the login
            // address anywhere, for example inside a parameter. These URLs turn browser opening
            // off.
            var loginUrl = "https://www.portal.example/login";
            if (e.Url.Contains(loginUrl))
            {
                _openWithBrowser = false;
            }
            else if (e.Url.ToLower().StartsWith("https://www.portal.example/", StringComparison.OrdinalIgnoreCase))
            {
                _openWithBrowser = true;
            }

        }
        /// <summary>
        /// Load javascript
        /// </summary>
        /// <param name="jsString">Js string.</param>
        public void LoadJS(string jsString)
        {
            // EvaluateJavascript exists from KitKat on. On older versions the script runs as a
            // "javascript:" URL through LoadUrl, which is why the focus script carries that
            // prefix.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                WebView.EvaluateJavascript(jsString, null);
            }
            else
            {
                WebView.LoadUrl(jsString);
            }
        }
    }
}
