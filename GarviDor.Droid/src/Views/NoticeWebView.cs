/*
 * Displays a notice stored as a local HTML file in a WebView and turns links with custom schemes
 * into app navigation. OnCreate binds a progress dialog to IsConnecting, configures the WebView
 * and its client, then loads the file named by the view model. CommonWebViewClient raises
 * URL-loading events that ShouldOverrideUrlLoad inspects. All close paths go through the
 * overridden Finish, so the slide-out animation plays. OnDestroy deletes the HTML file.
 */
using System;
using System.Net;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Webkit;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Utils;
using MvvmCross;
using MvvmCross.Binding.BindingContext;

namespace GarviDor.Droid.Views
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Behind,
        WindowSoftInputMode = SoftInput.AdjustResize,
        Label = "",
        Theme = "@style/NoticeWebViewStyle",
        Name="garvidor.droid.views.NoticeWebView")]
    public class NoticeWebView : MvxActionBarActivity
    {
        protected MvxWebView WebView;
        protected CommonWebViewClient WebViewClient;
        protected CustomProgressDialog ProgressDialog;
        NoticeWebViewModel NoticeWebViewModel => ViewModel as NoticeWebViewModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.NoticeWebView);

            // 通信中表示用ダイアログ
            ProgressDialog = new CustomProgressDialog(this, "", true, false);

            // バインディング設定(OptionMenuUtil.cs他で使用)
            var binding = this.CreateBindingSet<NoticeWebView, NoticeWebViewModel>();
            binding.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);
            binding.Apply();

            InitWebView();
            LoadPage();

            FindViewById(Resource.Id.WebView_CloseButton).Click += (sender, e) =>
            {
                Finish();
            };
        }

        protected void LoadPage()
        {
            // The extra user-agent token is added unless HtmlFilePath equals one fixed URL string;
            // += appends it to the agent string the WebView already has.
            if(!NoticeWebViewModel.HtmlFilePath.Equals("https://www.service.example/"))
            {
                WebView.Settings.UserAgentString += "; " + ValsatoDefine.LGVaccineScheduleUserAgent;
            }
            // The path gets the file scheme prefixed, so HtmlFilePath is used as a local file
            // path.
            WebView.LoadUrl("file:" + NoticeWebViewModel.HtmlFilePath);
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

        protected override void OnResume()
        {
            base.OnResume();
            // This runs on every resume, so the slide-in animation also plays when returning to
            // this screen, not only on first open.
            OverridePendingTransition(Resource.Animation.activitySlideInDown, 0);
        }

        /// <summary>
        /// Overriding Finish puts the slide-out animation on every close path: the close button,
        /// the custom schemes and the back key.
        /// </summary>
        public override void Finish()
        {
            base.Finish();
            OverridePendingTransition(0, Resource.Animation.activitySlideOutUp);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // 機種変で再度アプリを起動したとき、古いお知らせを表示しないよう削除
            Mvx.Resolve<IFileUtil>().DeleteFile(NoticeWebViewModel.HtmlFilePath);
        }

        /// <summary>
        /// NarrowColumns, a wide viewport and overview mode fit the page to the screen width, and
        /// zoom works by pinch because the on-screen controls are hidden. All three client events
        /// are hooked before the client is attached to the WebView.
        /// </summary>
        private void InitWebView()
        {
            WebView = FindViewById<MvxWebView>(Resource.Id.CommonWebView_WebView);
            WebView.Settings.SetLayoutAlgorithm(WebSettings.LayoutAlgorithm.NarrowColumns);
            WebView.Settings.UseWideViewPort = true;
            WebView.Settings.JavaScriptEnabled = true;
            WebView.Settings.LoadWithOverviewMode = true;
            WebView.Settings.SetSupportZoom(true);
            WebView.Settings.BuiltInZoomControls = true;
            WebView.Settings.DomStorageEnabled = true;
            WebView.Settings.DisplayZoomControls = false;
            WebView.Settings.AllowFileAccess = true;
            WebView.Settings.AllowContentAccess = true;
            
            this.WebViewClient = new CommonWebViewClient(this);
            this.WebViewClient.OnLoadFinished += OnPageFinished;
            this.WebViewClient.ShouldOverrideUrlLoad += ShouldOverrideUrlLoad;
            this.WebViewClient.OnLoadStarted += OnLoadStarted;
            WebView.SetWebViewClient(this.WebViewClient);
        }

        protected void ShouldOverrideUrlLoad(object sender, WebViewEventArgs e)
        {
            // The checks are case-insensitive and tried in order, so the first match wins; a URL
            // that matches none triggers nothing here.
            if (e.Url.StartsWith("notice:", StringComparison.OrdinalIgnoreCase))
            {
                WebView.StopLoading();

                // メッセージボード重要詳細は渡されてくるカスタムスキーマが長くなるため、に分けて処理する
                // カスタムスキーマ:の後に空白つないで「&&」が出現したら、以降の処理は分岐扱い
                string[] urlArray = e.Url.Split(new string[]{"&&"}, StringSplitOptions.None);

                // 遷移先URL取得
                string linkUrl = urlArray[0].Split(':')[1];
                
                // For notice:page&&data.json&&a%3D1&&Name, urlArray is [notice:page, data.json,
                // a%3D1, Name], and linkUrl is page, because only the text between the first and
                // second colon is kept. jsonUrl is a fixed base plus data.json, a%3D1 decodes to
                // a=1, and Name is parsed as a GoBackEnum member. Enum.Parse is case-sensitive and
                // throws on a name the enum lacks.
                if (urlArray.Length > 1)
                {
                    string jsonUrl = "https://www.service.example/" + urlArray[1];

                    // 共通パラメータを付加
                    string otherLinkUrlParam = WebUtility.UrlDecode(urlArray[2]);

                    // 戻りボタン制御Index取得
                    LGWebViewModel.GoBackEnum goBack = (LGWebViewModel.GoBackEnum)Enum.Parse(typeof(LGWebViewModel.GoBackEnum), urlArray[3]);

                    // The notice's own ID from the view model is passed along with the parsed
                    // parts.
                    NoticeWebViewModel.GotoGivenUrlWithParam(linkUrl, jsonUrl, NoticeWebViewModel.ID, otherLinkUrlParam, goBack);
                }
                else
                {
                    // Without &&, only the link target is passed on.
                    NoticeWebViewModel.GotoGivenUrlWithNoParam(linkUrl);
                }
            }
            else if (e.Url.StartsWith("noticeclose:", StringComparison.OrdinalIgnoreCase))
            {
                WebView.StopLoading();
                Finish();
            }
            else if (e.Url.Contains("noticeIDCooperation", StringComparison.OrdinalIgnoreCase)) 
            { // URLにnoticeIDCooperationの文字列が含まれる(大文字小文字の区別なし)

                //GAスクリーン「アカウント連携ポップアップ」を送信
                //カテゴリ、アクション、スクリーン名は仕様どおり
                GAManager.SendEvent(
                    "アカウント連携ポップアップ",
                    "タップ",
                    "今すぐ連携する");

                //「今すぐ連携する」タップによる動作
                //「アカウント連携する画面へ遷移します
                NoticeWebViewModel.GotoAppIDCooperationView();
    
                // Navigation is requested first; then the load is stopped and this modal closes.
                WebView.StopLoading();
                Finish();

            }
            else if (e.Url.Contains("noticeIDLinkCancel", StringComparison.OrdinalIgnoreCase))
            { // URLに(noticeIDLinkCancel)文字列が含まれる(大文字小文字の区別なし)

                //GAスクリーン「アカウント連携ポップアップ」を送信
                //カテゴリ、アクション、スクリーン名は仕様どおり
                GAManager.SendEvent(
                   "アカウント連携ポップアップ",
                   "タップ",
                   "あとで");

                //「あとで」タップによる動作

                //モーダル画面を閉じる
                WebView.StopLoading();
                Finish();

            }
        }

        /// <summary>
        /// These two hooks are attached to the client in InitWebView and do nothing here; a
        /// subclass can override them to react to page loads.
        /// </summary>
        protected virtual void OnPageFinished(object sender, WebViewEventArgs e)
        {
        }
        protected virtual void OnLoadStarted(object sender, WebViewEventArgs e)
        {
        }
    }
}
