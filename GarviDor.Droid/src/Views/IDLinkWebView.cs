/*
 * Hosts a web page that links an account ID. It loads the view model's URL in a configured web
 * view and turns the page's navigations into native results. OnCreate sets up the web view, clears
 * all cookies, sets the session cookie and only then loads the page, so the first request already
 * carries the session. ShouldOverrideUrlLoad checks each navigation for result URLs, updates
 * stored login settings and hands control to the view model or to message listeners. Each finished
 * page gets a script that reports the tapped input back through the FocusChange bridge into
 * changeFocusIndex.
 */
using Acr.Settings;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Views.InputMethods;
using MvvmCross;
using MvvmCross.Views;
using MvvmCross.Plugin.Messenger;
using GarviDor.Core.Enums;
using GarviDor.Core.ViewModels;
using GarviDor.Core.ViewModels.Messages;
using Java.Interop;
using GarviDor.Droid.Utils;
using System.Collections.Generic;
using System;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// Portrait only; AdjustResize shrinks the window above the soft keyboard, so the page's inputs
    /// and the keyboard toolbar stay visible.
    /// </summary>
    [Activity(Label = "メールアドレス　登録",
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize,
        Name = "garvidor.droid.views.IDLinkWebView")]
    public class IDLinkWebView : MvxActionBarWithKeyBoradToolBarActivity
    {
        /// <summary>
        /// Set in InitWebView; every later method uses it, so InitWebView must run before any page
        /// load or script call.
        /// </summary>
        private MvxWebView _webView;
        /// <summary>
        /// Shown only by LoadCooperationPage and hidden whenever any page finishes loading, so
        /// later navigations inside the page never show it again.
        /// </summary>
        private LoadingBar bar;
        /// <summary>
        /// The as cast yields null if the bound view model is of another type.
        /// </summary>
        protected IDLinkWebViewModel IDLinkWebViewModel => ViewModel as IDLinkWebViewModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.IDLinkWebView);

            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.NavigationMode = ActionBarNavigationMode.Standard;
            this.SupportActionBar.Elevation = 0;
            this.SupportActionBar.Title = IDLinkWebViewModel.WebLoginViewTitle;

            // Created before the first load, because LoadCooperationPage and OnPageFinished both
            // set its visibility.
            bar = new LoadingBar(this, FindViewById<RelativeLayout>(Resource.Id.container));

            InitWebView();

            // Session and persistent cookies are both cleared, so the page starts with no cookies
            // from earlier visits except the one SetCookies adds next.
            CookieManager.Instance.RemoveSessionCookie();
            CookieManager.Instance.RemoveAllCookie();
            SetCookies();
            // Loading comes after SetCookies so the first request already sends the session
            // cookie.
            LoadCooperationPage();

            GAManager.SendScreen(IDLinkWebViewModel.WebLoginViewTitle);
            InitKeyboardToolBar();

            // The assigned delegate runs the script that GetFocusUpDownJs builds for the given
            // flag inside the current page.
            DoWebFocusChangeMethod = new DelegateWithboolParam((flag)=>
            {
                LoadJS(GetFocusUpDownJs(flag));
            });
            isWebViewPage = true;
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        /// <summary>
        /// A wide viewport with overview mode fits the page to the screen width. Zoom works by
        /// pinch only, because the on-screen controls are hidden. JavaScript and DOM storage stay
        /// on for the injected focus script and the bridge.
        /// </summary>
        private void InitWebView(){
            _webView = FindViewById<MvxWebView>(Resource.Id.CommonWebView_WebView);

            _webView.Settings.UseWideViewPort = true;
            _webView.Settings.JavaScriptEnabled = true;
            _webView.Settings.LoadWithOverviewMode = true;
            _webView.Settings.SetSupportZoom(true);
            _webView.Settings.BuiltInZoomControls = true;
            _webView.Settings.DomStorageEnabled = true;
            _webView.Settings.DisplayZoomControls = false;

            // The client's navigation and load-finished events feed the two handlers below.
            var commonWebViewClient = new CommonWebViewClient(this);
            commonWebViewClient.ShouldOverrideUrlLoad += ShouldOverrideUrlLoad;
            commonWebViewClient.OnLoadFinished += OnPageFinished;
            _webView.SetWebViewClient(commonWebViewClient);

            var webChromeClient = new CommonWebChromeClient(this);
            _webView.SetWebChromeClient(webChromeClient);

            // Exposes this activity to page script as window.FocusChange; page script can call
            // members marked JavascriptInterface by their Export names, such as InputTouch.
            _webView.AddJavascriptInterface(this,"FocusChange");

            var setting = _webView.Settings;
            var userAgent = setting.UserAgentString;
            // The server receives the stock agent string followed by a separator and the app's
            // token.
            userAgent = userAgent + "; " + ValsatoDefine.LGVaccineScheduleUserAgent;
            setting.UserAgentString = userAgent;
		}

        /// <summary>
        /// The cookie is scoped to the site root, so every page under it sends the cookie. With no
        /// session ID the cleared jar stays empty. Sync writes the store out before the load that
        /// follows.
        /// </summary>
        private void SetCookies(){
            CookieSyncManager.CreateInstance(this);

            if (!string.IsNullOrEmpty(IDLinkWebViewModel.SessionIDForWEB))
            {
                CookieManager.Instance.SetCookie("https://www.health-app.example/", "session_id="+IDLinkWebViewModel.SessionIDForWEB);
            }
            CookieSyncManager.Instance.Sync();

        }

        /// <summary>
        /// Runs for each navigation the client reports. The checks are separate ifs rather than
        /// else-ifs, so one URL could take more than one branch.
        /// </summary>
        public void ShouldOverrideUrlLoad(object sender, WebViewEventArgs e)
        {

            // Reaching the sign-up confirmation page logs an analytics event and retitles the bar;
            // back navigation restores the original title.
            if (e.Url.StartsWith("https://www.health-app.example/OriginalId/ConfirmSignUp"
                                 ,StringComparison.OrdinalIgnoreCase))
            {
                GAManager.SendEvent("メールアドレス 登録", "タップ", "認証メール送信", null);

                this.SupportActionBar.Title = "認証コードの入力";
            }

            // This is an exact, case-sensitive match, so result URLs with an isSuccess query never
            // enter this branch and are handled further down.
            if (e.Url.Equals(
"https://www.health-app.example/IDCooperationSetting"))
            {
                _webView.StopLoading();

				IDLinkWebViewModel.GotonativeCoopetation ();
            }

            // The three external prefixes only get OpenWithBrowser set on the event args; this
            // handler neither stops nor redirects these loads.
            if (e.Url.StartsWith("https://www.nttdocomo.co.jp/mydocomo/settings/sp_mode/index.html" , StringComparison.OrdinalIgnoreCase) ||
                e.Url.StartsWith("https://www.au.com/support/service/mobile/trouble/mail/email/filter/detail/domain/", StringComparison.OrdinalIgnoreCase) ||
                e.Url.StartsWith("https://www.softbank.jp/mobile/support/mail/antispam/mms/whiteblack/", StringComparison.OrdinalIgnoreCase))
            {
                e.OpenWithBrowser = true;
            }

            if (e.Url.StartsWith("https://www.health-app.example/IDCooperationSetting?isSuccess=", StringComparison.OrdinalIgnoreCase))
            {
                // A result that is neither true nor false, including an empty value, stays
                // CooperationFailed.
                var idLinkResult = IDLinkResultEnum.CooperationFailed;
                // A query value of true, compared case-insensitively as a prefix, gives
                // CooperationSuccessed; a value of false leaves the default CooperationFailed.
                if (e.Url.StartsWith("https://www.health-app.example/IDCooperationSetting?isSuccess=true", StringComparison.OrdinalIgnoreCase))
                {
                    idLinkResult = IDLinkResultEnum.CooperationSuccessed;
                }
                else if (e.Url.StartsWith("https://www.health-app.example/IDCooperationSetting?isSuccess=false", StringComparison.OrdinalIgnoreCase))
                {
                    idLinkResult = IDLinkResultEnum.CooperationFailed;
                }

                // LoginType holds the display name of a LoginTypeEnum value, so comparison is by
                // name; a missing key returns null, which never equals the guest name.
                var oldLoginType = Settings.Local.Get<string>("LoginType", null);
                // Only a guest who links successfully is promoted. Both stored types take the view
                // model's login type, the app goes to the main view, and the stored guest key is
                // dropped.
                if(idLinkResult==IDLinkResultEnum.CooperationSuccessed && oldLoginType==EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Guest))
                {
                    Settings.Local.Set("LoginType", EnumUtil<LoginTypeEnum>.DisplayName((LoginTypeEnum)IDLinkWebViewModel.LoginType));
                    Settings.Local.Set("OldLoginType", EnumUtil<LoginTypeEnum>.DisplayName((LoginTypeEnum)IDLinkWebViewModel.LoginType));
					
                    IDLinkWebViewModel.GotoMainView();
                    Settings.Local.Remove("CreateGuest_GuestKey");
                    Settings.Local.Set<bool>("IsGuestMessageShowedKey", true);
                }
                else
                {
                    IDLinkWebViewModel.GotonativeCoopetation();
                    //Send message to native
                    var messenger = Mvx.Resolve<IMvxMessenger>();
                    // Listeners of IDLinkMessage receive the result, whether it is CooperationFailed
                    // (false or unknown), or CooperationSuccessed for a user who was not a guest.
                    messenger.Publish(new IDLinkMessage(this, idLinkResult));
                }
                // Both outcomes stop the result URL from loading, because control has moved to
                // native code.
                _webView.StopLoading();
            }

        }

        /// <summary>
        /// The injected script relies on jQuery in the page. It lists the visible text, textarea
        /// and password inputs and gives each a click handler. The handler calls InputTouch with
        /// the field's position and then reports the count through SetFocusTotalCount.
        /// </summary>
        public void OnPageFinished(object sender, WebViewEventArgs e)
        {
            bar.Visible = false;

            LoadJS("javascript:(" +
                          "function () {" +
                          "    window.focuslist = $(\":text:visible,textarea:visible,:password:visible\");" +
                          "    window.focusIndex = 0;" +
                          
                          "    for(var i =0;i<focuslist.length && focuslist[i];i++){" +
                          "        $(focuslist[i]).click(function () {" +
                          "            for (var a = 0; a < focuslist.length && focuslist[a]; a++) {" +
                          "                if ($(this)[0] == $(focuslist[a])[0]) {" +
                          "                    window.FocusChange.InputTouch(a);" +
                          "                }" +
                          "            }" +
                          "        });" +
                          "    }" +
                          "    window.FocusChange.SetFocusTotalCount(focuslist.length);" +
                          "})()");


            // Resets because the new page's field list starts over. With three fields, tapping the
            // second calls InputTouch(1) and sets this back to 1.
            changeFocusIndex = 0;
        }

        /// <summary>
        /// Home steps back through web history and finishes the activity only when there is none
        /// left. Other items return false without reaching the base.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    {
                        if (_webView.CanGoBack())
                        {
                            _webView.GoBack();
                            // Going back undoes any retitle done in ShouldOverrideUrlLoad.
                            this.SupportActionBar.Title = IDLinkWebViewModel.WebLoginViewTitle;
                        }
                        else
                        {                            
                            Finish();
                        }
                        return true;
                    }
            }

            return false;
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            switch (keyCode)
            {
                case Keycode.Back:
                    {
                        // Only the first press acts. Held-key repeats break out and return false,
                        // so they are neither consumed nor passed to the base.
                        if (e.RepeatCount == 0)
                        {
                            if (_webView.CanGoBack())
                            {
                                _webView.GoBack();
                                this.SupportActionBar.Title = IDLinkWebViewModel.WebLoginViewTitle;
                            }
                            else
                            {
                                Finish();
                            }
                            return true;
                        }
                        break;
                    }
            }
            return false;
        }

        protected void LoadCooperationPage()
        {
            var UrlToLoad = IDLinkWebViewModel.WebViewUrl;
            // Only the TelbedexId login type sends an AppCode request header with the page request.
            // All other types load the URL plain.
            if ((LoginTypeEnum)IDLinkWebViewModel.LoginType != LoginTypeEnum.TelbedexId)
            {
                _webView.LoadUrl(UrlToLoad);
            }
            else
            {
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                dictionary.Add("AppCode", "YOUR_APP_CODE");

                _webView.LoadUrl(UrlToLoad, dictionary);
            }

            // The bar is shown after the load starts; OnPageFinished hides it again.
            bar.Visible = true;
        }

        /// <summary>
        /// Page script can call window.FocusChange.GotoNativityCooperation() to run the view
        /// model's GotonativeCoopetation.
        /// </summary>
        [Export("GotoNativityCooperation")]
        [JavascriptInterface]
        public void GotoAppNativeCooperation()
        {
            IDLinkWebViewModel.GotonativeCoopetation();
        }

        [Export("InputTouch")]
        [JavascriptInterface]
        public void InputTouch(int jsResult)
        {
            // jsResult is the tapped field's index in window.focuslist, as passed by the click
            // handlers from OnPageFinished.
            this.changeFocusIndex = jsResult;
        }

        /// <summary>
        /// Scripts carry the javascript: scheme, so one string serves both paths. KitKat and later
        /// evaluate it directly with no result callback; older versions load it as a URL.
        /// </summary>
        public void LoadJS(string jsString)
        {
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
