/*
 * Hosts web pages in an Android activity and links them to native features: session cookies,
 * Google sign-in, image upload pickers, geolocation prompts, keyboard focus navigation and PDF
 * downloads. OnCreate sets up the WebView, wires the CommonWebViewClient events to the handlers
 * here, attaches the CommonWebChromeClient, and then calls the overridable LoadPage. URLs passed
 * to ShouldOverrideUrlLoad and OnLoadStarted trigger sign-out, ad-link confirmation,
 * account-removal cleanup and the login restart, and they toggle _openWithBrowser.
 * OnActivityResult routes results by request code: RC_SIGN_IN goes to handleSignInResult,
 * REQUESTCODE_OTHER to the chrome client's pending callback, and REQUESTCODE_KITKAT to the image
 * upload helper. Back navigation walks the WebView history, and when none remains it syncs data
 * and closes the screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GarviDor.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using Android.Webkit;
using Java.Lang;
using MvvmCross;
using GarviDor.Core.Utils;
using GarviDor.Droid.Utils;
using System.Collections.Generic;
using Android.Gms.Auth.Api.SignIn;
using Android.Support.V4.App;
using Android.Content.PM;
using Android.Gms.Common.Apis;
using Android.Gms.Common;
using Android.Gms.Auth.Api;
using GarviDor.Core.Manager;
using GarviDor.Core.Enums;
using Android.Net;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// Base activity for the web screens; subclasses override LoadPage and the page event handlers.
    /// It implements IResultCallback so that a sign-in result delivered through OnResult goes
    /// through the same handleSignInResult path as one from OnActivityResult.
    /// </summary>
    public class BaseValsatoView : MvxActionBarWithKeyBoradToolBarActivity, IResultCallback
    {
        protected MvxWebView WebView;
        protected CommonWebViewClient WebViewClient;
        protected CommonWebChromeClient _chromeClient;
        /// <summary>
        /// Appended to the WebView user agent so the served pages can tell they are running inside
        /// this app's WebView.
        /// </summary>
        public readonly static string IMAGEUPLOAD_USERAGENT = "ValsatoWebview";
        /// <summary>
        /// Request code handed to the chrome client, which passes it to StartActivityForResult;
        /// OnActivityResult compares against it when answering the page's file chooser.
        /// </summary>
        public static int REQUESTCODE_OTHER = 20001;
        /// <summary>
        /// Request code handed to the image upload helper; on KitKat, results carrying it are
        /// passed to that helper.
        /// </summary>
        public static int REQUESTCODE_KITKAT = 30001;
        private ImageUploadHelper _imageUploadHelper;
        LoadingBar bar;
        /// <summary>
        /// Copied into every overridden URL event to tell the client whether to open the URL
        /// outside the app. A home press sets it false; OnLoadStarted sets it false on login pages
        /// and back to true on other site pages.
        /// </summary>
        public bool _openWithBrowser = true;

        /// <summary>
        /// Set by GetCooperationUrl and read once by handleSignInResult to pick the endpoint, which
        /// then resets it to false.
        /// </summary>
        bool isCooperation = false;

        protected CustomProgressDialog ProgressDialog;
        /// <summary>
        /// Evaluates to null when the bound view model is another type, and the members below use
        /// it without checks, so subclasses need a BaseValsatoViewModel.
        /// </summary>
        protected BaseValsatoViewModel BaseValsatoViewModel => ViewModel as BaseValsatoViewModel;

        // ダウンロード関連
        private readonly string[] PermissionsStorage =
        {
            Android.Manifest.Permission.WriteExternalStorage,
            Android.Manifest.Permission.ReadExternalStorage 
        };

        // ストレージ許可のハンドリング
        private const int RequestStorageId = 4001;

        public GoogleApiClient mGoogleApiClient;
        /// <summary>
        /// Matched in OnActivityResult to read the sign-in result out of the returned intent.
        /// </summary>
        private const int RC_SIGN_IN = 9001;

        /// <summary>
        /// Holds the pending PDF download while the permission request is shown, so
        /// OnRequestPermissionsResult can start it. The access token is not stored; it is read
        /// again from the view model.
        /// </summary>
        private string _pdfFileName;
        private string _pdfUrl;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.NavigationMode = ActionBarNavigationMode.Standard;
            SetContentView(Resource.Layout.CommonWebView);

            ProgressDialog = new CustomProgressDialog(this, "", true, false);

            // The progress dialog shows and hides whenever the view model's IsConnecting changes.
            this.CreateBindingSet<BaseValsatoView, BaseValsatoViewModel>()
               .Bind<CustomProgressDialog>(ProgressDialog)
               .For(x => x.Visible)
               .To(vm => vm.IsConnecting)
               .Apply(); 

            // InitWebView sets cookies and clients before LoadPage runs, so the first request
            // already carries the session and its events reach the handlers.
            InitWebView();

            LoadPage();

            // Only created here; OnStart connects it and OnStop disconnects it, so each start
            // reconnects.
            mGoogleApiClient = CookieManagerUtil.CreateGoogleApiClient(this);

            InitKeyboardToolBar();

            // The keyboard toolbar's up and down buttons invoke this; the flag picks the direction
            // for the script run in the page.
            DoWebFocusChangeMethod = (flag) => this.LoadJS(GetFocusUpDownJs(flag));
            isWebViewPage = true;

            // Shown in OnLoadStarted and hidden in OnPageFinished.
            bar = new LoadingBar(this, FindViewById<RelativeLayout>(Resource.Id.container));
        }


        protected override void OnStart()
        {
            base.OnStart();
            GAManager.SendStartScreen(this);
            if (!mGoogleApiClient.IsConnected)
            {
                mGoogleApiClient.Connect();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            WebView.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
            WebView.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Cookies are saved for every view model except MultiLanguageWebViewModel, matching
            // the login branch of ShouldOverrideUrlLoad.
            if (this.ViewModel.GetType() != typeof(MultiLanguageWebViewModel))
            {
                CookieManagerUtil.SaveCookies(this, BaseValsatoViewModel);
            }
            GAManager.SendFinishScreen(this);
            mGoogleApiClient.Disconnect();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // After a home press, overridden URLs stay in the WebView until OnLoadStarted
                // reaches a non-login site page and sets the flag back to true.
                _openWithBrowser = false;
                // Home acts like back: step through history first, and when it is empty, sync and
                // finish.
                if (WebView.CanGoBack())
                {
                    WebView.GoBack();
                }
                else
                {
                    DataSync();
                }
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }


        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Checking RepeatCount == 0 means holding the key steps back once instead of once per
            // repeat event.
            if (keyCode == Keycode.Back && e.RepeatCount == 0)
            {
                if (WebView.CanGoBack())
                {
                    WebView.GoBack();
                }
                else
                {
                    DataSync();
                }
                // Back is consumed in both branches, so the base handler never sees it and the
                // screen closes only through DataSync.
                return true;
            }
            return base.OnKeyDown(keyCode, e);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (WebViewClient != null)
            {
                WebViewClient.DismissProgressDialog();
            }
            // The field is cleared only when the dialog was still visible.
            if (ProgressDialog != null && ProgressDialog.Visible)
            {
                ProgressDialog.Visible = false;
                ProgressDialog = null;
            }
            if (WebView != null)
            {
                // Child views are removed before Destroy releases the WebView.
                WebView.RemoveAllViews();
                WebView.Destroy();
            }
        }

        /* Method */

        void InitWebView()
        {
            WebView = FindViewById<MvxWebView>(Resource.Id.CommonWebView_WebView);

            // A wide viewport with overview mode fits the page to the screen width; pinch zoom is
            // enabled while the on-screen zoom buttons are hidden.
            WebView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.NarrowColumns);
            WebView.Settings.UseWideViewPort = true;

            WebView.Settings.JavaScriptEnabled = true;
            WebView.Settings.LoadWithOverviewMode = true;
            WebView.Settings.SetSupportZoom(true);
            WebView.Settings.BuiltInZoomControls = true;
            WebView.Settings.DomStorageEnabled = true;
            WebView.Settings.DisplayZoomControls = false;

            WebViewClient = new CommonWebViewClient(this);
            // Page events are forwarded to the virtual handlers below so subclasses can change
            // them.
            WebViewClient.OnLoadFinished += OnPageFinished;
            WebViewClient.ShouldOverrideUrlLoad += ShouldOverrideUrlLoad;
            WebViewClient.OnLoadStarted += OnLoadStarted;
            WebViewClient.OnLoadingResource += OnLoadingResource;
            WebView.SetWebViewClient(WebViewClient);

            _chromeClient = new CommonWebChromeClient(this);
            _chromeClient.RequestCode = REQUESTCODE_OTHER;
            _chromeClient.AcceptType = ("image/*");
            WebView.SetWebChromeClient(_chromeClient);

            WebSettings setting = WebView.Settings;
            // Appends to the default user agent instead of replacing it.
            setting.UserAgentString += "; " + IMAGEUPLOAD_USERAGENT;

            _imageUploadHelper = new ImageUploadHelper(this, WebView);
            _imageUploadHelper.RequestCode = REQUESTCODE_KITKAT;

            // Exposes the helper as window.app and this activity as window.FocusChange; the script
            // in OnPageFinished calls FocusChange.InputTouch and SetFocusTotalCount.
            WebView.AddJavascriptInterface(_imageUploadHelper, "app");
            WebView.AddJavascriptInterface(this, "FocusChange");

            // This runs before any page has been loaded.
            this.LoadJS("javascript: window.dispatchEvent(new Event('resize'));");

            SetCookies();
        }

        /// <summary>
        /// Cookieに関する処理
        /// </summary>
        void SetCookies()
        {
            // CookieSyncManager is created first and synced last so the cookies reach the store on
            // older Android versions.
            CookieSyncManager.CreateInstance(this);

            // Empty or null values are skipped, so no empty cookie is written.
            if (!string.IsNullOrEmpty(BaseValsatoViewModel.SessionIDForWEB))
            {
                CookieManager.Instance.SetCookie("https://www.app.example/", "session_id=" + BaseValsatoViewModel.SessionIDForWEB);
            }

            if (!string.IsNullOrEmpty(BaseValsatoViewModel.AccessTokenForWEB))
            {
                CookieManager.Instance.SetCookie("https://www.app.example/", "AccessToken=" + BaseValsatoViewModel.AccessTokenForWEB);
            }

            CookieSyncManager.Instance.Sync();
        }

        protected virtual void LoadPage()
        {
        }

        /// <summary>
        /// Forces a full sync, then always finishes the activity whatever the result. Unauthorized
        /// clears local data, the login type, the sharing code, cookies and the Google session;
        /// BadRequest shows a dialog asking the user to log in again; any other result just closes
        /// the screen.
        /// </summary>
        public virtual async void DataSync()
        {
            var result = await BaseValsatoViewModel.DataSync(SyncTypeEnum.ForceSync);
            if (result == HttpResultEnum.Unauthorized)
            {
                BaseValsatoViewModel.RestoreAllData();
                BaseValsatoViewModel.RemoveOldLoginType();
                SharedPreferenceManager.SetSharingCode(this, string.Empty);
                CookieManagerUtil.RemoveCookies(this);
                CookieManagerUtil.GoogleSignOut(mGoogleApiClient, this);
            }
            if (result == HttpResultEnum.BadRequest)
            {
                Mvx.Resolve<IDialogUtil>().ShowCompleteDialog("", "データ同期に失敗しました。\n再度ログインしなおしてください。", () => { });
            }
            Finish();
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // After handling sign-in the method falls through to the upload branch below; with no
            // pending upload callback it returns there early.
            if (requestCode == RC_SIGN_IN)
            {
                GoogleSignInResult result = Android.Gms.Auth.Api.Auth.GoogleSignInApi.GetSignInResultFromIntent(data);
                handleSignInResult(result);
            }

            // Null when the picker was cancelled, failed, or returned no data.
            Android.Net.Uri result2 = (data == null || resultCode != Result.Ok ? null : data.Data);
            // Outside KitKat, the pending callback stored by the chrome client is answered. It is
            // given null on cancel and then cleared, so the page's picker can be opened again.
            if (Build.VERSION.SdkInt != BuildVersionCodes.Kitkat)
            {
                IValueCallback uploadMsg = _chromeClient.UploadMsg;
                if (uploadMsg == null)
                {
                    return;
                }
                if (result2 == null)
                {
                    uploadMsg.OnReceiveValue(null);
                    _chromeClient.UploadMsg = null;
                    return;
                }
                if (requestCode == REQUESTCODE_OTHER)
                {
                    // Only API 20 falls between KitKat and Lollipop; that branch passes result2
                    // itself. Lollipop and later get an array, as OnShowFileChooser callbacks
                    // expect, and older versions get the single Uri.
                    if (Build.VERSION.SdkInt > BuildVersionCodes.Kitkat && Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
                    {
                        uploadMsg.OnReceiveValue(new Android.Net.Uri[] { result2 }[0]);
                    }
                    else if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                    {
                        uploadMsg.OnReceiveValue(new[] { result2 });
                    }
                    else
                    {
                        uploadMsg.OnReceiveValue(result2);
                    }
                }
                // Cleared after answering so the next chooser starts with no stale callback.
                _chromeClient.UploadMsg = null;
                return;
            }
            else
            {
                // On KitKat, picked images go through the helper instead of a callback; an
                // exception is written to the console and swallowed, so a failed upload does not
                // close the activity.
                if (result2 == null)
                {
                    return;
                }
                if (requestCode == REQUESTCODE_KITKAT)
                {
                    try
                    {
                        _imageUploadHelper.UploadImage(result2);
                    }
                    catch (System.Exception ex)
                    {
                        System.Console.WriteLine(ex.StackTrace);
                    }
                }
            }
        }


        protected virtual void OnPageFinished(object sender, WebViewEventArgs e)
        {
            // Collects the visible text, textarea and password inputs with jQuery, so the page
            // must provide $. Each field gets a click handler that reports its index through
            // FocusChange.InputTouch, and the total count is sent afterwards; changeFocusIndex is
            // reset so toolbar navigation starts from the first field.
            bar.Visible = false;
            this.LoadJS("javascript:( function () { window.focuslist = $(\":text:visible,textarea:visible,:password:visible\");window.focusIndex = 0;" +
    "for(var i =0;i<focuslist.length && focuslist[i];i++){" +
        "$(focuslist[i]).click(function () { " +
            "for (var a = 0; a < focuslist.length && focuslist[a]; a++) {" +
                "if ($(this)[0] == $(focuslist[" + "a])[0]) {window.FocusChange.InputTouch(a);}}});}window.FocusChange.SetFocusTotalCount(focuslist.length);} ) ()");
            changeFocusIndex = 0;
            this.LoadJS(DataSyncManager.JSCodeForSetEventListener);
        }


        protected virtual void ShouldOverrideUrlLoad(object sender, WebViewEventArgs e)
        {
            // Google OAuth pages are replaced by the native sign-in flow; setting Result to true
            // stops the WebView from loading them.
            if (e.Url.Contains("google.com") && e.Url.Contains("oauth"))
            {
                SignIn();
                e.Result = true;
            }

            // Set for every URL before the checks below; only one of the following branches can
            // run.
            e.OpenWithBrowser = _openWithBrowser;

            if (e.Url.EndsWith("logout", StringComparison.OrdinalIgnoreCase))
            {
                CookieManagerUtil.RemoveCookies(this);
                CookieManagerUtil.GoogleSignOut(mGoogleApiClient, this);
            }

            //広告リンクの処理
            else if (e.Url.EndsWith("&valsato_advertising_link=true", StringComparison.OrdinalIgnoreCase))
            {
                e.Result = true;
                // Example: for "page?id=5&valsato_advertising_link=true", adSite is 9 and the
                // confirm dialog gets "page?id=5". The adSite > 0 check keeps the target from
                // being empty.
                var adSite = e.Url.LastIndexOf("&valsato_advertising_link=true", StringComparison.OrdinalIgnoreCase);
                if (adSite > 0)
                {
                    WebViewClient.ShowConfirmDialog(e.Url.Substring(0, adSite));
                    return;
                }
            }

            else if (e.Url.EndsWith("profiledeleter/fin", StringComparison.OrdinalIgnoreCase))
            {
                //退会申請が終了したケース

                BaseValsatoViewModel.RestoreAllData();
                // Same local cleanup as the Unauthorized case in DataSync, but the page keeps
                // loading and the activity stays open.
                BaseValsatoViewModel.RemoveOldLoginType();
                SharedPreferenceManager.SetSharingCode(this, string.Empty);
                CookieManagerUtil.RemoveCookies(this);
                CookieManagerUtil.GoogleSignOut(mGoogleApiClient, this);
            }

            else if (e.Url.StartsWith("https://www.app.example/login", StringComparison.OrdinalIgnoreCase))
            {
                
                // Except on the multi-language screen, reaching the login page drops data, cookies
                // and the Google session, then restarts at LoginConfirmView. NewTask and ClearTask
                // empty the back stack. The login type and sharing code are not cleared here.
                if (this.ViewModel.GetType() != typeof(MultiLanguageWebViewModel))
                {
                    BaseValsatoViewModel.RestoreAllData();

                    CookieManagerUtil.RemoveCookies(this);
                    CookieManagerUtil.GoogleSignOut(mGoogleApiClient, this);

                    var intent = new Intent(this, typeof(LoginConfirmView));
                    intent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                    this.StartActivity(intent);
                    Finish();
                }
                

            }

        }

        protected virtual void OnLoadStarted(object sender, WebViewEventArgs e)
        {
            bar.Visible = true;

            string ValsatoLoginUrl = "https://www.app.example/login";
            // Login pages keep their links inside the app and other site pages allow the browser
            // again; URLs outside the site leave the flag unchanged.
            if (e.Url.StartsWith(ValsatoLoginUrl, StringComparison.OrdinalIgnoreCase))
            {
                _openWithBrowser = false;
            }
            else if (e.Url.ToLower().StartsWith("https://www.app.example/", StringComparison.OrdinalIgnoreCase))
            {
                _openWithBrowser = true;
            }
        }

        protected virtual void OnLoadingResource(object sender, WebViewEventArgs e)
        {

        }

        /// <summary>
        /// An IDCooperation URL turns the flag on, an ExternalLogin URL turns it off, and any other
        /// URL keeps the previous value; the current value is returned.
        /// </summary>
        protected bool GetCooperationUrl(object sender, WebViewEventArgs e)
        {
            if (e.Url.StartsWith("https://www.app.example/login/IDCooperation", StringComparison.OrdinalIgnoreCase))
            {
                isCooperation = true;
            }
            else if (e.Url.StartsWith("https://www.app.example/login/ExternalLogin", StringComparison.OrdinalIgnoreCase))
            {
                isCooperation = false;
            }
            return isCooperation;
        }

        public void OnResult(Java.Lang.Object result)
        {
            // The object is assumed to be a GoogleSignInResult; the cast throws for any other
            // type.
            handleSignInResult((GoogleSignInResult)result);
        }

        public void OnConnectionFailed(ConnectionResult result)
        {

        }

        public void SignIn()
        {
            // The account picker's result comes back through OnActivityResult with RC_SIGN_IN.
            var singInIntent =
                Android.Gms.Auth.Api.Auth.GoogleSignInApi.GetSignInIntent(mGoogleApiClient);
            StartActivityForResult(singInIntent, RC_SIGN_IN);
        }

        private void handleSignInResult(GoogleSignInResult result)
        {
            // On failure nothing is loaded and the page stays as it was.
            if (result.IsSuccess)
            {
                var token = result.SignInAccount.IdToken;

                // The ID token is passed as a query parameter to the login or cooperation
                // endpoint, and an AppCode header is sent with the load.
                string _strUrl = "https://www.app.example//Login/GoogleLoginForApp?token=" + token;
                if (isCooperation)
                {
                    _strUrl = "https://www.app.example/Login/GoogleCooperationForApp?token=" + token;
                    isCooperation = false;
                }

                var header = new Dictionary<string, string>();
                header.Add("AppCode", "YOUR_APP_CODE");
                WebView.LoadUrl(_strUrl, header);
            }
        }

        public void LoadJS(string jsString)
        {
            //4.4以上なら新メソッドを使用する
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                WebView.EvaluateJavascript(jsString, null);
            }
            else
            {
                WebView.LoadUrl(jsString);
            }
        }

        protected void CommonDownloadPdfFile(string filename, string accessToken, string url)
        {
            // From Android M on, storage access is a runtime permission. If it is granted, the
            // download starts at once; otherwise the file name and URL are stored and the request
            // is made, after an explanatory dialog when the user has denied it before. The request
            // is made only if that dialog is confirmed.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                if (CheckSelfPermission(Android.Manifest.Permission.WriteExternalStorage) == Permission.Granted)
                {
                    DownloadPdfFile(filename, accessToken, url);
                }
                else
                {
                    //二回目以降表示
                    if (ShouldShowRequestPermissionRationale(Android.Manifest.Permission.WriteExternalStorage))
                    {
                        //ダイアログで説明を示すといいよ！
                        Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "PDFを保存するためには許可が必要になります。",
                            () =>
                            {
                                _pdfFileName = filename;
                                _pdfUrl = url;
                                RequestPermissions(PermissionsStorage, RequestStorageId);
                            });
                    }
                    else
                    {
                        //初回表示
                        _pdfFileName = filename;
                        _pdfUrl = url;
                        RequestPermissions(PermissionsStorage, RequestStorageId);
                    }
                }
            }
            else
            {
                // Below M, the permission was granted at install time, so the download starts
                // directly.
                DownloadPdfFile(filename, accessToken, url);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == RequestStorageId)
            {
                // Only the first result is checked, which belongs to WriteExternalStorage, the
                // first entry of PermissionsStorage. The token used is the view model's current
                // AccessToken.
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    DownloadPdfFile(_pdfFileName, BaseValsatoViewModel.AccessToken, _pdfUrl);
                }
                else
                {
                    Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "許可されていないため、PDFの保存ができません。", () => { });
                }
                return;
            }
        }

        public static void DownloadPdfFile(string filename, string accessToken, string url)
        {
            // GetFileName strips directories, so "docs/a.pdf" is saved as "a.pdf" in the public
            // Downloads folder. DownloadManager runs the request in the background with a visible
            // notification and sends the AccessToken and AppCode headers.
            var name = System.IO.Path.GetFileName(filename);
            var request = new DownloadManager.Request(Android.Net.Uri.Parse(url));
            request.AllowScanningByMediaScanner();
            request.SetNotificationVisibility(DownloadVisibility.Visible);
            request.SetTitle(name);
            request.SetDestinationInExternalPublicDir(Android.OS.Environment.DirectoryDownloads, name);
            request.AddRequestHeader("AccessToken", accessToken);
            request.AddRequestHeader("AppCode", "YOUR_APP_CODE");
            var downloadManager = (DownloadManager)Android.App.Application.Context.GetSystemService(Context.DownloadService);
            downloadManager.Enqueue(request);
        }

        void ip(bool flag)
        {
            this.LoadJS(GetFocusUpDownJs(flag));
        }
    }

    /// <summary>
    /// Forwards the page's file picker requests to a system chooser and keeps the callback in
    /// UploadMsg until the activity's OnActivityResult answers it. It also handles the page's
    /// geolocation prompts.
    /// </summary>
    public class CommonWebChromeClient : WebChromeClient
    {
        private readonly int REQUEST_LOCATION = 8001;
        private readonly string REQUEST_MSG = "現在地周辺の情報を表示するために、位置情報を使用します。";
        private readonly string[] REQUEST_PERMISSION = { Android.Manifest.Permission.AccessCoarseLocation, Android.Manifest.Permission.AccessFineLocation };

        Activity _activity;
        IValueCallback _uploadMsg;

        /// <summary>
        /// Used by both openFileChooser overloads instead of the type the page asks for.
        /// </summary>
        public string AcceptType = "*/*";

        public int RequestCode { get; set; }

        /// <summary>
        /// The activity reads this after the chooser returns and must set it to null once it has
        /// answered it.
        /// </summary>
        public IValueCallback UploadMsg
        {
            get { return _uploadMsg; }
            set { _uploadMsg = value; }
        }

        public CommonWebChromeClient(Activity activity)
        {
            this._activity = activity;
        }

        /// <summary>
        /// Android 3.X - >
        /// </summary>
        /// <param name="uploadMsg"></param>
        [Java.Interop.Export]
        public void openFileChooser(IValueCallback uploadMsg, string acceptType)
        {
            // The acceptType argument is not used; the AcceptType field is used instead.
            this.OpenFileChooser(uploadMsg, AcceptType, "");
        }

        /// <summary>
        /// Android 4.x - > 
        /// </summary>
        /// <param name="uploadMsg"></param>
        /// <param name="acceptType"></param>
        /// <param name="capture"></param>
        [Java.Interop.Export]
        public void openFileChooser(IValueCallback uploadMsg, Java.Lang.String acceptType, Java.Lang.String capture)
        {
            this.OpenFileChooser(uploadMsg, AcceptType, "");
        }

        public override bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams)
        {
            // Always asks for images; returning true tells the WebView the callback will be
            // answered later.
            this.OpenFileChooser(filePathCallback, "image/*", "");
            return true;
        }

        /// <summary>  
        /// Webview位置情報許可処理  
        /// </summary>  
        /// <param name="origin"></param>  
        /// <param name="callback"></param>  
        public override void OnGeolocationPermissionsShowPrompt(string origin, GeolocationPermissions.ICallback callback)
        {
            // From Android M on: if coarse location is already granted, the origin is allowed and
            // remembered. Otherwise a dialog that cannot be dismissed by tapping outside it asks
            // first. Cancel denies without remembering, and OK requests the runtime permissions
            // and allows the origin at once. Older versions allow it without remembering.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(_activity, Android.Manifest.Permission.AccessCoarseLocation) == Permission.Granted)
                {
                    //許可されているとき  
                    callback.Invoke(origin, true, true);
                }
                else
                {
                    //許可されていないとき  
                    AlertDialog alertDialog = new AlertDialog.Builder(_activity).Create();
                    alertDialog.SetMessage(REQUEST_MSG);
                    alertDialog.SetCancelable(false);
                    alertDialog.SetButton2("キャンセル", (s, e) =>
                    {
                        callback.Invoke(origin, false, false);
                    });
                    alertDialog.SetButton("OK", (s, e) =>
                    {
                        ActivityCompat.RequestPermissions(_activity, REQUEST_PERMISSION, REQUEST_LOCATION);
                        callback.Invoke(origin, true, true);
                    });
                    alertDialog.Show();
                }
            }
            else
            {
                //6.0以下であればそのまま許可する  
                callback.Invoke(origin, true, false);
            }

            // The base handler runs after the callback has already been invoked in each branch.
            base.OnGeolocationPermissionsShowPrompt(origin, callback);
        }

        void OpenFileChooser(IValueCallback uploadMsg, string acceptType, string capture)
        {
            // The callback is stored before the chooser starts, because the result arrives later
            // in the activity's OnActivityResult under RequestCode.
            _uploadMsg = uploadMsg;
            Intent i = new Intent(Intent.ActionGetContent);
            i.AddCategory(Intent.CategoryOpenable);
            i.SetType(acceptType);
            _activity.StartActivityForResult(Intent.CreateChooser(i, ""), this.RequestCode);
        }
    }
}
