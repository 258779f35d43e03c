/*
 * A shared WebViewClient for the app's web screens. It hides the WebView while a page loads, puts
 * an error page over it when a main-frame host lookup fails, and hides its progress dialog. After
 * each page finishes it injects JavaScript listeners, and it decides where each tapped link goes.
 * The hosting screen hooks into loading and navigation through events. ShouldOverrideUrlLoad runs
 * before the client's own rules, and the handler answers through the WebViewEventArgs it receives.
 * _loadFailure is shared across one load: OnPageStarted clears it, OnReceivedError sets it, and
 * OnPageFinished reads it. OnPageStarted also saves pageUrl, which ReviewpopupVaccination reads
 * later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Net.Http;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using GarviDor.Core.Enums;
using GarviDor.Core.Manager;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Utils;
using Plugin.CurrentActivity;
using static GarviDor.Core.Manager.ShowReviewpopupManager;

namespace GarviDor.Droid.Views
{
    public class CommonWebViewClient : WebViewClient
    {
        /// <summary>
        /// Null unless the constructor was asked to create it, so every use checks for null; this
        /// class only ever hides it.
        /// </summary>
        private CustomProgressDialog _progressDialog;
        /// <summary>
        /// An error page view built once per client. It is added to the WebView's parent on a host
        /// lookup failure and removed when the next load starts.
        /// </summary>
        private MvxWebView _errorWebView;
        private Context _context;
        /// <summary>
        /// True from a host lookup error until the next OnPageStarted; while set, OnPageFinished
        /// leaves the WebView hidden so the error view stays in sight.
        /// </summary>
        private bool _loadFailure;
        /// <summary>
        /// URL of the page most recently started; ReviewpopupVaccination takes its last path
        /// segment.
        /// </summary>
        private string pageUrl;
        private AlertDialog reviewDialog = null;

        public event EventHandler<WebViewEventArgs> OnLoadStarted;
        public event EventHandler<WebViewEventArgs> OnLoadFinished;
        public event EventHandler<WebViewEventArgs> ShouldOverrideUrlLoad;
        public event EventHandler<WebViewEventArgs> UpdateVisitedHistory;
        public event EventHandler<WebViewEventArgs> OnLoadingResource;

        /// <summary>
        /// Matched as case-insensitive substrings. A link containing one of these is kept in the
        /// WebView even when OpenWithBrowser is set, unless it also matches OpenWithBrowserUrls.
        /// </summary>
        public List<string> OpenWithBrowserIgnoreUrls = new List<string>
        {
            "https://www.handbook.example/",
            "https://hospital-network.example/common_service/user/authorize",
            ValsatoDefine.PortalCityTelbedexUrl,
            "https://www.health-record.example",
            "https://staging.health-record.example/",
        };

        // Add external url to this list, and the webview should open the url in browser
        public List<string> OpenWithBrowserUrls = new List<string>()
        {
            "Login/TelbedexId",
            "http://line.me",
            "https://twitter.com/intent/tweet?text",
            "http://www.vendor.example/privacy",
            "https://www.nttdocomo.co.jp/mydocomo/settings/sp_mode/index.html",
            "https://www.au.com/support/service/mobile/trouble/mail/email/filter/detail/domain/",
            "https://www.softbank.jp/mobile/support/mail/antispam/mms/whiteblack/",
        };

        /// <summary>
        /// Empty loading message with the default flags, so a progress dialog with background is
        /// created.
        /// </summary>
        public CommonWebViewClient(Context context) : this(context, "") { }

        public CommonWebViewClient(Context context, string loadingMessage, bool createProgressDialog = true, bool needBackground = true)
        {
            this._context = context;
            if (createProgressDialog)
            {
                _progressDialog = new CustomProgressDialog(_context, loadingMessage, needBackground);
            }

            // The error view fills its parent, and nothing shows it until OnReceivedError attaches
            // it.
            if (_errorWebView == null)
            {
                var layoutParams = new AbsoluteLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 0, 0);
                _errorWebView = new MvxWebView(this._context);
                _errorWebView.UrlString = "page-error.html";
                _errorWebView.LayoutParameters = layoutParams;
            }
        }

        /// <summary>
        /// Each event below is raised with the WebView as sender, before the base call.
        /// </summary>
        public override void OnLoadResource(WebView view, string url)
        {
            if (OnLoadingResource != null)
            {
                OnLoadingResource.Invoke(view, new WebViewEventArgs { Url = url });
            }
            base.OnLoadResource(view, url);
        }

        public override void DoUpdateVisitedHistory(WebView view, string url, bool isReload)
        {
            if (UpdateVisitedHistory != null)
            {
                UpdateVisitedHistory.Invoke(view, new WebViewEventArgs { Url = url });
            }
            base.DoUpdateVisitedHistory(view, url, isReload);
        }

        /// <summary>
        /// Hiding the WebView here keeps a half-drawn or failed page from showing. OnPageFinished
        /// shows it again. The cast assumes the WebView sits directly in a ViewGroup.
        /// </summary>
        public override void OnPageStarted(WebView view, string url, Bitmap favicon)
        {
            _loadFailure = false;
            view.Visibility = ViewStates.Gone;

            var parent = (ViewGroup)view.Parent;
            // Removes the error view left by an earlier failed load, so a retry can show the new
            // page.
            if (parent.IndexOfChild(_errorWebView) >= 0)
            {
                parent.RemoveView(_errorWebView);
            }

            if (OnLoadStarted != null)
            {
                OnLoadStarted.Invoke(view, new WebViewEventArgs { Url = url });
            }
            pageUrl = url;

            base.OnPageStarted(view, url, favicon);
        }

        public override void OnPageFinished(WebView view, string url)
        {
            // The view is shown again only if no host lookup error was reported since this load
            // started.
            if (!_loadFailure)
            {
                if (view.Visibility.Equals(ViewStates.Gone))
                {
                    view.Visibility = ViewStates.Visible;
                }
            }
            if (_progressDialog != null)
            {
                _progressDialog.Visible = false;
            }
            if (OnLoadFinished != null)
            {
                OnLoadFinished.Invoke(view, new WebViewEventArgs { Url = url });
            }

            // The four review popup listeners are injected only while the setting is on; the data
            // sync listener is injected after every page.
            if (SettingsManager.Settings.ReviewpopupEnabled)
            {
                LoadJS(view, ShowReviewpopupManager.GetInstance().SetJSCodeForEventListener(ReviewpopupTypeEnum.Vaccination));
                LoadJS(view, ShowReviewpopupManager.GetInstance().SetJSCodeForEventListener(ReviewpopupTypeEnum.Maternitygraph));
                LoadJS(view, ShowReviewpopupManager.GetInstance().SetJSCodeForEventListener(ReviewpopupTypeEnum.Anniversary));
                LoadJS(view, ShowReviewpopupManager.GetInstance().SetJSCodeForEventListener(ReviewpopupTypeEnum.Diary));
            }


            LoadJS(view, DataSyncManager.JSCodeForSetEventListener);
            base.OnPageFinished(view, url);
        }

        /// <summary>
        /// An HTTP error status only hides the dialog; it does not show the error view.
        /// </summary>
        public override void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse)
        {
            if (_progressDialog != null)
            {
                _progressDialog.Visible = false;
            }
            base.OnReceivedHttpError(view, request, errorResponse);
        }

        public override void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
        {
            // IsForMainFrame keeps a failed sub-resource, such as one image, from replacing the
            // whole page.
            if (error.ErrorCode.Equals(ClientError.HostLookup) && request.IsForMainFrame)
            {
                _loadFailure = true;
                var parent = (ViewGroup)view.Parent;
                // The index check stops the error view from being added twice when several errors
                // arrive for one load.
                if (parent.IndexOfChild(_errorWebView) < 0)
                {
                    parent.AddView(_errorWebView);
                }
            }

            base.OnReceivedError(view, request, error);
        }

        /// <summary>
        /// This older overload has no request to test, so any host lookup error it receives
        /// replaces the page.
        /// </summary>
        public override void OnReceivedError(WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl)
        {
            if (errorCode.Equals(ClientError.HostLookup))
            {
                _loadFailure = true;
                var parent = (ViewGroup)view.Parent;
                if (parent.IndexOfChild(_errorWebView) < 0)
                {
                    parent.AddView(_errorWebView);
                }
            }

            base.OnReceivedError(view, errorCode, description, failingUrl);
        }

        public override void OnReceivedLoginRequest(WebView view, string realm, string account, string args)
        {
            if (_progressDialog != null)
            {
                _progressDialog.Visible = false;
            }
            base.OnReceivedLoginRequest(view, realm, account, args);
        }

        /// <summary>
        /// Returning true means the WebView does not load the URL itself. The steps run in a fixed
        /// order: the dirty signal, then the handler's answer, a rewritten URL, mailto, tel, and
        /// the external browser rule. Anything left over is loaded normally.
        /// </summary>
        public override bool ShouldOverrideUrlLoading(WebView view, string url)
        {

            // Any URL containing "setdirty" works as a signal from the page: it marks sync data
            // dirty, and the navigation is dropped.
            if (url.Contains("setdirty"))
            {
                DataSyncManager.GetInstance().IsDirty = true;

                return true;
            }

            var eventArgs = new WebViewEventArgs { Url = url };
            if (ShouldOverrideUrlLoad != null)
            {
                ShouldOverrideUrlLoad.Invoke(view, eventArgs);
            }

            // A handler sets Result when it has fully dealt with the URL itself.
            if (eventArgs.Result)
            {
                if (_progressDialog != null)
                {
                    _progressDialog.Visible = false;
                }
                return true;
            }

            // A handler rewrote Url, so the new address is loaded instead, and true stops the
            // original navigation.
            if (!eventArgs.Url.Equals(url))
            {
                view.LoadUrl(eventArgs.Url);
                return true;
            }

            // These matches are case-sensitive and only switch off the OpenWithBrowser half of the
            // rule below. A match in OpenWithBrowserUrls still sends the link to the dialog.
            if (url.Contains("reviewpopupvaccination") || url.Contains("reviewpopupmaternitygraph") || url.Contains("reviewpopupdiary")
                || url.Contains("reviewpopupanniversary") || url.Contains("Anniversary/detail"))
            {
                eventArgs.OpenWithBrowser = false;
            }

            // Both scheme checks ignore case; the mailto URL is split into address, subject and
            // body before sending.
            if (url.StartsWith("mailto", System.StringComparison.OrdinalIgnoreCase))
            {
                string address, subject, body;
                AESUtils.FetchEmailFromUrl(url, out address, out subject, out body);
                SendEmail(address, subject, body);
                return true;
            }
            else if (url.StartsWith("tel", System.StringComparison.OrdinalIgnoreCase))
            {
                //call the dialing prompt
                string[] arrResults = url.Split(new string[] { ":" }, System.StringSplitOptions.None);
                if (arrResults.Length > 1)
                {
                    Intent intentDial = IntentManager.CreateDialIntent(_context, arrResults[1]);
                    if (intentDial != null)
                    {
                        _context.StartActivity(intentDial);
                    }
                    return true;
                }
            }
            else if (eventArgs.OpenWithBrowser && !OpenWithBrowserIgnoreUrls.Any(o => url.ToLower().Contains(o.ToLower())) || OpenWithBrowserUrls.Any(o => url.ToLower().Contains(o.ToLower())))
            {
                ShowConfirmDialog(url);
                return true;
            }

            // Only URLs that stay in the WebView are recorded as the current URL.
            WebViewManager.GetInstance().UpdateCurrentWebViewUrl(url);
            return base.ShouldOverrideUrlLoading(view, url);
        }

        /// <summary>
        /// Starts no activity itself; any sending happens inside IntentManager.CreateMailIntent.
        /// </summary>
        public void SendEmail(string address, string subject, string body)
        {
            IntentManager.CreateMailIntent(_context, address, subject, body);
        }

        public void ShowConfirmDialog(string url)
        {
            // Settings patterns are tested against the lowercased URL as they stand. A match skips
            // the confirmation and opens the browser at once.
            if (!string.IsNullOrEmpty(SettingsManager.Settings.LGHomePageUrlPatterns.FirstOrDefault(x => url.ToLower().Contains(x))))
            {
                OpenWebBrowser(url);
                return;
            }

            // The dialog can be cancelled, and only its OK button opens the browser; cancelling
            // leaves the current page as it is.
            AlertDialog dialog = new AlertDialog.Builder(_context).Create();
            dialog.SetTitle("確認");
            dialog.SetMessage("外部サイトへリンクします。よろしいですか？");
            dialog.SetCancelable(true);
            dialog.SetButton("OK", (s, e) =>
            {
                OpenWebBrowser(url);
            });
            dialog.Show();
        }

        /// <summary>
        /// An ACTION_VIEW intent lets the system choose the app for the URL's scheme.
        /// </summary>
        private void OpenWebBrowser(string url)
        {
            Android.Net.Uri webPage = Android.Net.Uri.Parse(url);
            Intent webIntent = new Intent(Intent.ActionView, webPage);
            _context.StartActivity(webIntent);
        }

        /// <summary>
        /// Defers wholly to the base WebViewClient, which cancels the load on an SSL error.
        /// </summary>
        public override void OnReceivedSslError(WebView view, SslErrorHandler handler, SslError error)
        {
            base.OnReceivedSslError(view, handler, error);
        }

        public void DismissProgressDialog()
        {
            if (_progressDialog != null)
            {
                _progressDialog.Visible = false;
            }
        }

        /// <summary>
        /// EvaluateJavascript exists only from KitKat on; below that the script string is loaded as
        /// a URL. The null callback discards any result.
        /// </summary>
        private void LoadJS(WebView webView, string jsString)
        {
            if (global::Android.OS.Build.VERSION.SdkInt < global::Android.OS.BuildVersionCodes.Kitkat)
            {
                webView.LoadUrl(jsString);
            }
            else
            {
                webView.EvaluateJavascript(jsString, null);
            }
        }

        /// <summary>
        /// The url argument is only checked for null. The decision uses the page last started: for
        /// "a/b/page.html" the manager is asked about "page.html".
        /// </summary>
        public void ReviewpopupVaccination(string url, WebView view)
        {
            if (url == null)
            {
                return;
            }

            var filename = Android.Net.Uri.Parse(this.pageUrl).LastPathSegment;
            if (!ShowReviewpopupManager.GetInstance().IsReviewpopupVaccinationByChildMonth(filename))
            {
                return;
            }

            this.Reviewpopup(ReviewpopupTypeEnum.Vaccination, view);
        }

        /// <summary>
        /// Shows the review popup at most once per install. The flag is stored right after showing,
        /// and the return value tells whether it was shown.
        /// </summary>
        public bool Reviewpopup(ReviewpopupTypeEnum type, WebView _view)
        {
            if (SharedPreferenceManager.GetIsShowedReviewpopup(_context))
            {
                return false;
            }

            ReviewpopupDialog dialog = new ReviewpopupDialog(_context, type);
            dialog.Show();
            SharedPreferenceManager.SetIsShowedReviewpopup(_context, true);

            return true;
        }
    }

    /// <summary>
    /// Carries a URL to ShouldOverrideUrlLoad handlers and their answer back. Result means
    /// "handled, stop here". A changed Url is loaded in place of the original. OpenWithBrowser
    /// allows the external browser rule.
    /// </summary>
    public class WebViewEventArgs : EventArgs
    {
        public string Url { get; set; }

        public bool Result { get; set; }

        public bool OpenWithBrowser { get; set; }
    }
}
