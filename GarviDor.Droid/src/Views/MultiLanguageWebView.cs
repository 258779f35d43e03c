/*
 * Hosts the portal site in a WebView and adds native behaviour around it. On creation it extends
 * the user agent, loads the view model's URL, and subscribes to book-share and event messages that
 * point the page at a new URL. ShouldOverrideUrlLoad checks each URL the page navigates to. Logout
 * pages reset state and leave, portal export links become PDF downloads, some FAQ links open the
 * external browser, and Facebook OAuth is replaced by the native Facebook SDK login. When certain
 * portal landing pages finish loading, the session and access-token cookies are copied into the
 * view model and saved, and a login data sync runs, at most once per activity instance.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Content;
using Android.Webkit;
using Android.Content.PM;
using GarviDor.Droid.Utils;
using MvvmCross;
using GarviDor.Core.ViewModels;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels.Messages;
using System.Linq;
using Firebase.Iid;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using Java.Interop;
using MvvmCross.Plugin.Messenger;

namespace GarviDor.Droid.Views
{
    [Activity(
        Name = "garvidor.droid.views.MultiLanguageWebView",
        ScreenOrientation = ScreenOrientation.Portrait,
        Label = "",
        LaunchMode = LaunchMode.SingleInstance
    )]
    public class MultiLanguageWebView : BaseValsatoView
    {
        /// <summary>
        /// Uses an as-cast, so it is null when the bound view model is of another type.
        /// </summary>
        private MultiLanguageWebViewModel MultiLanguageWebViewModel
        {
            get { return this.ViewModel as MultiLanguageWebViewModel; }
        }

        #region fields
        private IMvxMessenger _messenger;
        private MvxSubscriptionToken _onBookNewIntentComes;
        private MvxSubscriptionToken _onEventNewIntentComes;
        /// <summary>
        /// Set by OnLoadingResource and read by the Facebook success handler. When true, the
        /// handler picks the cooperation login URL and then clears the flag.
        /// </summary>
        private bool isCooperation = false;

        /// <summary>
        /// Created anew for each native Facebook login. OnActivityResult forwards activity results
        /// to it so the registered callback can run.
        /// </summary>
        Xamarin.Facebook.ICallbackManager callbackManager;
        #endregion
        #region properties
        /// <summary>
        /// Resolved from the IoC container on first use and cached afterwards.
        /// </summary>
        public IMvxMessenger Messenger => _messenger ?? (_messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>());
        /// <summary>
        /// Stays true until OnPageFinished has captured both cookies. Until then the capture is
        /// retried on every matching page load.
        /// </summary>
        private bool isFirstFlag = true;
        #endregion

        #region override methods
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            WebView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
            string appVersion = ((BaseValsatoViewModel)MultiLanguageWebViewModel).GetAppVersion();
            // Example: with version 1.2.0 and dynamic links off, the user agent gains "; <marker>;
            // AppVersion:1.2.0;". With them on, "InstanceId:<id>;" is appended as well.
            if (SettingsManager.Settings.DynamicLinkEnable)
            {
                var instanceId = FirebaseInstanceId.Instance.Id;
                WebView.Settings.UserAgentString = WebView.Settings.UserAgentString + "; " + ValsatoDefine.MultiLanguageUserAgent + "; AppVersion:" + appVersion + "; InstanceId:" + instanceId + ";";
            }
            else
            {
                WebView.Settings.UserAgentString = WebView.Settings.UserAgentString + "; " + ValsatoDefine.MultiLanguageUserAgent + "; AppVersion:" + appVersion + ";";
            }

            //browser load the target login page
            WebView.LoadUrl(MultiLanguageWebViewModel.Url);

            // Both handlers run on the main thread, which WebView.LoadUrl requires. The tokens are
            // kept so OnDestroy can remove the subscriptions.
            _onBookNewIntentComes = Messenger.SubscribeOnMainThread<BookShareMessage>(OnNewIntentComes);
            _onEventNewIntentComes = Messenger.SubscribeOnMainThread<EventMessage>(OnNewIntentComes);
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
            // Unsubscribing stops later messages from reaching this destroyed activity's WebView.
            Messenger.Unsubscribe<BookShareMessage>(_onBookNewIntentComes);
            Messenger.Unsubscribe<EventMessage>(_onEventNewIntentComes);
        }

        protected override void ShouldOverrideUrlLoad(object sender, WebViewEventArgs e)
        {
            base.ShouldOverrideUrlLoad(sender, e);

            DownloadManager downloadManager = (DownloadManager)Android.App.Application.Context.GetSystemService(Context.DownloadService);
            // Either logout URL must match exactly and case-sensitively. The activity then
            // finishes, its cookies are cleared, view model data is restored and ToMultiCommand
            // runs. The export checks below are still evaluated for the same URL.
            if ("https://www.portal.example/logout".Equals(e.Url) || "https://www.portal.example/profiledeleter/fin".Equals(e.Url))
            {
                Finish();
                CookieManagerUtil.RemoveCookies(this);
                MultiLanguageWebViewModel.RestoreAllData();
                MultiLanguageWebViewModel.ToMultiCommand.Execute(null);
            }

            // Computed once, so every export branch below requires an https URL on the portal
            // host.
            bool isPortalUrl = IsPortalUrl(e.Url);
            // Each export branch needs its settings switch on and a marker substring in the URL,
            // and the first match wins. StopLoading keeps the WebView from navigating to the
            // export URL. The file is fetched by CommonDownloadPdfFile with the access token under
            // a fixed file name.
            if (isPortalUrl && SettingsManager.Settings.HeightWeightRecordsPdfOutputEnabled &&
                e.Url.Contains("InfantGraphExport"))
            {
                CommonDownloadPdfFile("Growth_Chart_Export.pdf",
                    MultiLanguageWebViewModel.AccessToken, e.Url);
                WebView.StopLoading();
            } else if (isPortalUrl && SettingsManager.Settings.VaccinationHistoryPdfOutputEnabled &&
                       e.Url.Contains("ExportTheFile"))
            {
                CommonDownloadPdfFile("Immunization_Record_Export.pdf",
                    MultiLanguageWebViewModel.AccessToken, e.Url);
                WebView.StopLoading();
            }
            else if (isPortalUrl && SettingsManager.Settings.MhExportToPdfOutputEnabled &&
                     e.Url.Contains("MhExportToPdf"))
            {
                CommonDownloadPdfFile("妊婦健診の記録.pdf",
                    MultiLanguageWebViewModel.AccessToken, e.Url);
                WebView.StopLoading();
            }
            else if (isPortalUrl && SettingsManager.Settings.DentalExportToPdfOutputEnabled &&
                     e.Url.Contains("DentalExportToPdf"))
            {
                CommonDownloadPdfFile("歯科検診の記録.pdf",
                    MultiLanguageWebViewModel.AccessToken, e.Url);
                WebView.StopLoading();
            }
            else if (isPortalUrl && SettingsManager.Settings.IhExportToPdfOutputEnabled &&
                     e.Url.Contains("IhExportToPdf"))
            {
                CommonDownloadPdfFile("乳幼児健診の記録.pdf",
                    MultiLanguageWebViewModel.AccessToken, e.Url);
                WebView.StopLoading();
            }
            else
            {
                // Reached only when no export branch matched, which includes every non-portal URL.
                if (MultiLanguageWebViewModel.IsLoginFAQUrlAndShouldOpenBrowser(e.Url))
                {
                    OpenWebBrowser(e.Url);
                    WebView.StopLoading();
                }
                else if (e.Url.Contains("facebook.com") &&
                         e.Url.Contains("oauth"))
                {
                    WebView.StopLoading();
                    LoginFacebookWithNativeFBSDK();
                }
            }
        }

        /// <summary>
        /// Example: an http URL, a relative path or any other host returns false. Host case is
        /// ignored, so an upper-case portal host still matches.
        /// </summary>
        private static bool IsPortalUrl(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) &&
                   uri.Scheme == Uri.UriSchemeHttps &&
                   string.Equals(uri.Host, "www.portal.example", StringComparison.OrdinalIgnoreCase);
        }

        private void DoWhenBackPressed()
        {
            // Walks WebView history first. With no history it returns to MultiLanguageView only if
            // this screen was opened from it; otherwise it does nothing and the activity stays
            // open.
            if (WebView != null && WebView.CanGoBack())
            {
                WebView.GoBack();
            }
            else if (MultiLanguageWebViewModel.IsFromMultiView)
            {
                var intent = new Android.Content.Intent(this, typeof(MultiLanguageView));
                StartActivity(intent);
            }
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Only the first Back key event is handled here. Auto-repeats while the key is held
            // fall through to the base class.
            if (keyCode == Keycode.Back && e.RepeatCount == 0)
            {
                DoWhenBackPressed();
                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The action bar Home button behaves exactly like Back.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                DoWhenBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Called when new browser has been lauched with bookshare/Event page via notification launch NotificationCenter class .
        /// </summary>
        /// <param name="message">Message.</param>
        private void OnNewIntentComes(BookShareMessage message)
        {
            WebView.LoadUrl(message.BookShareUrl);
        }

        private void OnNewIntentComes(EventMessage message)
        {
            WebView.LoadUrl(message.EventUrl);
        }

        protected override void OnPageFinished(object sender, WebViewEventArgs e)
        {
            // Reads the cookie header that the shared cookie store holds for the finished URL.
            String cookies = Android.Webkit.CookieManager.Instance.GetCookie(e.Url);
            if (isFirstFlag)
            {
                // The first three checks ignore case, and the two dashboards match as prefixes so
                // query strings are allowed. The last two are exact, case-sensitive matches.
                if (e.Url.Equals("https://www.portal.example/home/index", StringComparison.OrdinalIgnoreCase) ||
                    e.Url.StartsWith("https://www.portal.example/fetusdashboard/index", StringComparison.OrdinalIgnoreCase) ||
                    e.Url.StartsWith("https://www.portal.example/infantdashboard/index", StringComparison.OrdinalIgnoreCase) ||
                    e.Url.Equals("https://www.portal.example/OriginalId/RegisterFin") ||
                    e.Url.Equals("https://www.portal.example/Profileregister/Fin"))
                {
                    if (!String.IsNullOrEmpty(cookies) && cookies.Contains("session_id") && cookies.Contains("AccessToken"))
                    {
                        // Example: "session_id=abc; AccessToken=xyz" splits into "session_id=abc"
                        // and " AccessToken=xyz", and the text after each first '=' gives "abc"
                        // and "xyz". A value that itself contains '=' keeps everything after the
                        // first one.
                        String[] arrCookie = cookies.Split(new string[] { ";" }, StringSplitOptions.None);

                        for (int i = 0; i < arrCookie.Length; i++)
                        {
                            if (arrCookie[i].Contains("session_id"))
                            {
                                String forWebSessionID = arrCookie[i].Substring(arrCookie[i].IndexOf("=", StringComparison.OrdinalIgnoreCase) + 1);
                                MultiLanguageWebViewModel.SessionIDForWEB = forWebSessionID;
                            }

                            if (arrCookie[i].Contains("AccessToken"))
                            {
                                String accessToken = arrCookie[i].Substring(arrCookie[i].IndexOf("=", StringComparison.OrdinalIgnoreCase) + 1);
                                MultiLanguageWebViewModel.AccessTokenForWEB = accessToken;
                            }
                        }

                        // The whole cookie string is saved before LoginDataSync runs. The flag is
                        // cleared only here, so later page loads skip the capture.
                        SharedPreferenceManager.SetCookies(this, cookies);
                        MultiLanguageWebViewModel.LoginDataSync();
                        isFirstFlag = false;
                    }
                }
            }
        }

        /// <summary>
        /// Handling the Callback from SUCCEEDED log in to NATIVE FCEBOOK SDK.
        /// </summary>
        /// <param name="successHandler"></param>
        private void RegisterFacebookCallbackWithHandler(Action<Xamarin.Facebook.Login.LoginResult> successHandler)
        {
            // Setup CallbackManager
            callbackManager = Xamarin.Facebook.CallbackManagerFactory.Create(); // From Xamarin.Facebook.CallbackManagerFactory
            // Only a success handler is attached, so cancel and error results do nothing here.
            var FacebookCallback = new FacebookCallback<Xamarin.Facebook.Login.LoginResult>();
            FacebookCallback.HandleSuccess = successHandler;
            Xamarin.Facebook.Login.LoginManager.Instance.RegisterCallback(callbackManager, FacebookCallback);
        }

        private void LoginFacebookWithNativeFBSDK()
        {
            // Clears any current Facebook login before a new one starts.
            LoginManager.Instance.LogOut();
            // The callback is registered before login starts so the SDK result has somewhere to
            // go.
            RegisterFacebookCallbackWithHandler((succeededResult) => {
                string url;
                // The SDK token goes into the query string. When isCooperation is set, the
                // cooperation endpoint is used instead and the flag is reset, so it applies to one
                // login only.
                url = "https://www.portal.example/Login/FacebookLoginForApp?token=" + succeededResult.AccessToken.Token;
                if (isCooperation)
                {
                    url = "https://www.portal.example/login/FacebookCooperationForApp?token=" + succeededResult.AccessToken.Token;
                    isCooperation = false;
                }
                var headers = new Dictionary<string, string>
                {
                    { "AppCode", "YOUR_APP_CODE" },
                };
                WebView.LoadUrl(url, headers);
            });

            var readPermissions = new List<string>();
            readPermissions.Add("public_profile");
            LoginManager.Instance.LogInWithReadPermissions(this, readPermissions);

        }

        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Android.Content.Intent data)
        {
            // Null-conditional because callbackManager exists only after a Facebook login has
            // started.
            callbackManager?.OnActivityResult(requestCode, (int)resultCode, data);
            base.OnActivityResult(requestCode, resultCode, data);
        }

        #endregion

        protected override void OnLoadingResource(object sender, WebViewEventArgs e)
        {
            // Overwritten for every loaded resource, so the Facebook handler sees the result for
            // the latest one.
            isCooperation = GetCooperationUrl(sender, e);
        }

        protected override void OnLoadStarted(object sender, WebViewEventArgs e)
        {
            const string patternBaseLoginUrl = "https://www.portal.example/login";
            // Login and ID cooperation pages clear _openWithBrowser, and any other portal page
            // sets it. URLs outside the portal leave it unchanged.
            if (e.Url.StartsWith(patternBaseLoginUrl, StringComparison.OrdinalIgnoreCase) ||
                e.Url.StartsWith("https://www.portal.example/IDCooperationSetting", StringComparison.OrdinalIgnoreCase))
            {
                _openWithBrowser = false;
            }
            else if (e.Url.ToLower().StartsWith("https://www.portal.example/", StringComparison.OrdinalIgnoreCase))
            {
                _openWithBrowser = true;
            }
        }

        #region inner class

        /// <summary>
        /// The exported name is what page JavaScript calls. The value is stored in
        /// changeFocusTotalCount.
        /// </summary>
        [Export("SetFocusTotalCount")]
        [Android.Webkit.JavascriptInterface]
        public void SetFocusTotalCount(int jsResult)
        {
            changeFocusTotalCount = jsResult;
        }

        /// <summary>
        /// Called from page JavaScript with the index of the touched input, which is stored in
        /// changeFocusIndex.
        /// </summary>
        [Export("InputTouch")]
        [Android.Webkit.JavascriptInterface]
        public void InputTouch(int jsResult)
        {
            changeFocusIndex = jsResult;
        }

        #endregion
    }
}
