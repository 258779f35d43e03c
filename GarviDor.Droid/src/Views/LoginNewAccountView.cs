/*
 * Builds the screen that offers login and new-account choices, and keeps its buttons and links in
 * step with settings and the view model. OnCreate sets the layout, binds the progress dialog to
 * IsConnecting and sets the skip link's label. It then hides or resizes login buttons according to
 * the view model's ShouldHide flags. The FAQ and skip links send an analytics event and then open
 * the FAQ or start a guest login. The Google API client inherited from LoginCommonView is
 * connected in OnStart and disconnected in OnStop, so it is only connected while the activity is
 * visible.
 */
using System;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Base;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using Android.Gms.Auth.Api.SignIn;
using Android.Content.PM;
using GarviDor.Core.ViewModels;
using GarviDor.Core.Utils;

namespace GarviDor.Droid.Views
{
    [Android.App.Activity(Label = "LoginNewAccountView", LaunchMode = LaunchMode.SingleTask, ScreenOrientation = ScreenOrientation.Portrait,
        Name = "garvidor.droid.views.LoginNewAccountView")]
    public class LoginNewAccountView : LoginCommonView
    {
        /// <summary>
        /// Yields null when the bound ViewModel is another type; this class dereferences it without
        /// checks, so the activity needs a LoginNewAccountViewModel.
        /// </summary>
        public LoginNewAccountViewModel LoginNewAccountViewModel => ViewModel as LoginNewAccountViewModel;
        protected CustomProgressDialog ProgressDialog;


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.LoginNewAccountView);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = LoginNewAccountViewModel.Title;
            SupportActionBar.Elevation = 0;

            // The dialog is never shown or hidden directly; the binding below drives Visible from
            // the view model's IsConnecting.
            ProgressDialog = new CustomProgressDialog(this, "", true, false);

            var set = this.CreateBindingSet<LoginNewAccountView, LoginNewAccountViewModel>();
            set.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);
            set.Apply();

            // skipPage must be found here, before its label override and click handler below.
            skipPage = FindViewById<TextView>(Resource.Id.SkipPage);

            // The alternative label is used only when the static profile exists, its LGCode starts
            // with "14" (ordinal compare, so culture has no effect) and the tab-bar setting is
            // off; otherwise the layout's text stays.
            if (NewAccountLoginProfileViewModel._newAccountLoginProfile != null && !string.IsNullOrEmpty(NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode) && NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode.StartsWith("14",StringComparison.Ordinal) && !SettingsManager.Settings.SolneraAppTabBarLinearIsShow)
            {
                skipPage.Text = "設定しないで次へ";
            }

            InitButton();

            // The FAQ link shows only when the setting allows it and the skip button is not
            // visible; in every other case it is Gone.
            if (SettingsManager.Settings.ShowLoginFAQ && !LoginNewAccountViewModel.SkipButtonVisibility)
            {
                loginFAQUrl.Visibility = ViewStates.Visible;
            }
            else {
                loginFAQUrl.Visibility = ViewStates.Gone;
            }

            // The setting is read on each tap, so a change takes effect without recreating the
            // activity; the analytics event is sent on either path.
            loginFAQUrl.Click += (a, b) =>
            {
                if (SettingsManager.Settings.OpenFAQByBrowser)
                {
                    OpenWebBrowser("http://faq.example/category/show/2574?site_domain=faq002");
                }
                else
                {
                    LoginNewAccountViewModel.GoToFAQView();
                }
                Utils.GAManager.SendEvent(LoginNewAccountViewModel.Title, "タップ", "お困りの方はこちら");
            };

            skipPage.Click += (a, b) =>
            {
                // The event label is the link's current text, so it records whichever of the two
                // labels the user saw.
                Utils.GAManager.SendEvent(LoginNewAccountViewModel.Title, "タップ", skipPage.Text);
                LoginCommonViewModel.GuestAccountLogin(false);
            };

            // With the UID button gone, the Microsoft button is resized in pixels using dp ×
            // density + 0.5, truncated; at density 2.0, 45dp gives 90.5 → 90 px height and 20dp
            // gives 40 px right margin.
            if (LoginNewAccountViewModel.ShouldHideUIDButton)
            {
                FindViewById<Button>(Resource.Id.loginNewAccountViewUidLoginButton).Visibility = ViewStates.Gone;

                DisplayMetrics metrics = Resources.DisplayMetrics;
                Button microsoftLoginButton = FindViewById<Button>(Resource.Id.loginNewAccountViewMicrosoftLoginButton);
                ViewGroup.MarginLayoutParams microsoftLP = (ViewGroup.MarginLayoutParams)microsoftLoginButton.LayoutParameters;
                microsoftLP.Height = (int)((45 * metrics.Density) + 0.5f);
                microsoftLP.RightMargin = (int)((20 * metrics.Density) + 0.5f);
                microsoftLoginButton.SetTextSize(ComplexUnitType.Sp, 16);
                // Changing LayoutParameters in place does not re-measure the view by itself, so a
                // new layout pass is requested.
                microsoftLoginButton.RequestLayout();

                // The mail button gets the extra top margin only when the title is exactly this
                // string.
                if (LoginNewAccountViewModel.Title == "バックアップ設定")
                {
                    ViewGroup.MarginLayoutParams mailLP = (ViewGroup.MarginLayoutParams)FindViewById<Button>(Resource.Id.loginNewAccountViewMailAddrLoginButton).LayoutParameters;
                    mailLP.TopMargin = (int)((20 * metrics.Density) + 0.5f);
                }
            }
            if (LoginNewAccountViewModel.ShouldHideLNLNIDButton)
            {
                FindViewById<Button>(Resource.Id.loginNewAccountViewLnLnIDLoginButton).Visibility = ViewStates.Gone;
            }
            if (LoginNewAccountViewModel.ShouldHideTwitterButton)
            {
                FindViewById<LinearLayout>(Resource.Id.loginNewAccountViewTwitterLoginLinearLayout).Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// AutoTracking is off only while base.OnStart runs; afterwards the screen is reported
        /// explicitly under the view model's title.
        /// </summary>
        protected override void OnStart()
        {
            Utils.GAManager.AutoTracking = false;
            base.OnStart();
            Utils.GAManager.AutoTracking = true;
            Utils.GAManager.SendScreen(LoginNewAccountViewModel.Title);
            // Connect is skipped if the client is already connected.
            if (!mGoogleApiClient.IsConnected)
            {
                mGoogleApiClient.Connect();
            }
        }

        /// <summary>
        /// Pairs with the Connect in OnStart.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            mGoogleApiClient.Disconnect();
        }


        /// <summary>
        /// Back always closes this activity, without the base class's back handling.
        /// </summary>
        public override void OnBackPressed()
        {
            Finish();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The action bar's up arrow behaves like back.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
