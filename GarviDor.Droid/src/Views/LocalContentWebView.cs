/*
 * An activity that shows one web page from LocalContentWebViewModel. The page is either a local
 * file bound to UrlString or an outside link bound to OuterLinkUrl. It installs a
 * CommonWebViewClient and subscribes to three of its events. Only outside links get the client's
 * progress dialog and this activity's loading bar, which the start and finish events show and
 * hide. The navigation handler deals with mailto, http links from local content, the terms scheme
 * and the FAQ scheme before the client applies its own rules.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Droid.Utils;
using Java.IO;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android;

namespace GarviDor.Droid.Views
{
    [Activity(
        Label = "LocalContentWebView",
        ScreenOrientation = ScreenOrientation.Portrait,
        Name = "garvidor.droid.views.LocalContentWebView"
    )]
    public class LocalContentWebView : MvxActionBarActivity
    {
        CommonWebViewClient _client;
        public LocalContentWebViewModel LocalContentWebViewModel => ViewModel as LocalContentWebViewModel;

        private MvxWebView webView;
        private LoadingBar bar;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.CommonWebView);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = LocalContentWebViewModel.Title;
            SupportActionBar.Elevation = 0;
            webView = (MvxWebView)FindViewById(Resource.Id.CommonWebView_WebView);
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.BuiltInZoomControls = true;
            // Keeps the default user agent and appends the app's marker after a semicolon.
            webView.Settings.UserAgentString += "; " + ValsatoDefine.LGVaccineScheduleUserAgent;
            // since Android4.4 https://stackoverflow.com/questions/14310580/display-zoom-controls-android#answer-27307920
            webView.Settings.DisplayZoomControls = false;


            // Set source
            var bindingset = this.CreateBindingSet<LocalContentWebView, LocalContentWebViewModel>();
            // The view model's FilePath goes to a different WebView property for each source kind.
            if (LocalContentWebViewModel.IsLocalContents)
            {
                bindingset.Bind(webView)
                .For(x => x.UrlString)
                .To(vm => vm.FilePath);
            }
            else
            {
                bindingset.Bind(webView)
                .For(x => x.OuterLinkUrl)
                .To(vm => vm.FilePath);
            }
            bindingset.Apply();

            // Event Handler
            _client = new CommonWebViewClient(this, "", !LocalContentWebViewModel.IsLocalContents);
            _client.ShouldOverrideUrlLoad += ShouldOverrideUrlLoad;
            _client.OnLoadFinished += OnPageFinished;
            _client.OnLoadStarted += OnLoadStarted;

            webView.SetWebViewClient(_client);
            if(!string.IsNullOrEmpty(LocalContentWebViewModel.Title))
            {
                GAManager.SendScreen(LocalContentWebViewModel.Title);
            }

            if(!LocalContentWebViewModel.IsLocalContents)
            {
                bar = new LoadingBar(this, this.FindViewById<RelativeLayout>(Resource.Id.container));
            }
        }

        protected override void OnStart()
        {
            // Automatic tracking is off only while base.OnStart runs and is turned back on right
            // after.
            GAManager.AutoTracking = false;
            base.OnStart();
            GAManager.AutoTracking = true;
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Forwards the lifecycle so the WebView pauses and resumes with the activity.
            webView.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
            webView.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                BackAction();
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
            if (LocalContentWebViewModel.NeedMenu)
            {
                MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            }
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            // Only the first down event of a back press counts, so holding the key does not run
            // BackAction twice. Other keys return false without reaching the base class.
            if (keyCode == Keycode.Back && e.RepeatCount == 0)
            {
                BackAction();
                return true;
            }
            return false;
        }

        /// <summary>
        /// OpenWithBrowser is set for every URL, so the client's external browser rule applies
        /// unless the URL is on its ignore list. When Result stays false, the client goes on with
        /// its own checks.
        /// </summary>
        protected virtual void ShouldOverrideUrlLoad(object sender, WebViewEventArgs e)
        {
            e.OpenWithBrowser = true;
            // This screen takes over mailto links, so the client's own mailto branch never runs
            // here.
            if (e.Url.StartsWith("mailto", System.StringComparison.OrdinalIgnoreCase))
            {
                //handle email stuff and return true
                var mailTo = MailTo.Parse(e.Url);
                SendContactUs(mailTo);
                e.Result = true;
                return;
            }
            else if (e.Url.StartsWith("http", System.StringComparison.OrdinalIgnoreCase))
            {
                // An http link from local content always goes through the client's confirmation.
                // For outside links, Result stays false and the client decides.
                if (LocalContentWebViewModel.IsLocalContents)
                {
                    e.Result = true;
                    _client.ShowConfirmDialog(e.Url);
                    return;
                }
            }
            else if (e.Url.StartsWith(LocalContentWebViewModel.LocalToTermsScheme, System.StringComparison.OrdinalIgnoreCase))
            {
                LocalContentWebViewModel.GotoTermsView();
                e.Result = true;
                return;
            }
            else if (e.Url.StartsWith(LocalContentWebViewModel.FaqScheme, System.StringComparison.OrdinalIgnoreCase))
            {
                // The FAQ scheme opens the FAQ site in the external browser or the in-app FAQ
                // view, depending on a setting.
                if (SettingsManager.Settings.OpenFAQByBrowser)
                {
                    OpenWebBrowser("https://faq.example/category/show/2565?site_domain=appfaq002");
                }
                else
                {
                    LocalContentWebViewModel.GoToFAQView();
                }
                e.Result = true;
                return;
            }
        }

        protected virtual void OnLoadStarted(object sender, WebViewEventArgs e)
        {
            if (bar != null)
            {
                bar.Visible = true;
            }
        }

        protected virtual void OnPageFinished(object sender, WebViewEventArgs e)
        {
            if (bar != null)
            {
                bar.Visible = false;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // RemoveAllViews first detaches any error view the client added, then the WebView is
            // destroyed.
            if (webView != null)
            {
                webView.RemoveAllViews();
                webView.Destroy();
            }
        }

        public void BackAction()
        {
            // With BackToMain, the main view is started before this activity finishes.
            if (LocalContentWebViewModel.BackToMain)
            {
                Intent intent = new Intent(this, typeof(MainView));
                StartActivity(intent);
            }

            Finish();
        }

        private void SendContactUs(MailTo mailTo)
        {

            // Recipient and subject come from the link; the body is always replaced by the view
            // model's template.
            var body = LocalContentWebViewModel.CreateEmailTemplate();
            _client.SendEmail(mailTo.To, mailTo.Subject, body);
        }
    }
}
