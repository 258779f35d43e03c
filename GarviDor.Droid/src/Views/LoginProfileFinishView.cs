/*
 * Shows the end of profile registration without an action bar. On every resume it shows the baby
 * login button only when the view model's HasFetus is false. Back presses are ignored, and OnStart
 * and OnStop report the screen to analytics.
 */
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using GarviDor.Core.ViewModels;

namespace GarviDor.Droid.Views
{
    [Activity(
        Theme = "@style/Theme.AppCompat.Light.NoActionBar",
        LaunchMode = LaunchMode.SingleTask,
        ScreenOrientation = ScreenOrientation.Portrait,
        Name = "garvidor.droid.views.LoginProfileFinishView")]
    public class LoginProfileFinishView : MvxActionBarActivity
    {
        public LoginProfileFinishViewModel LoginProfileFinishViewModel
        {
            get
            {
                return ViewModel as LoginProfileFinishViewModel;
            }
        }
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.LoginProfileFinishView);
        }

        /// <summary>
        /// Visibility is recomputed on each resume, not once in OnCreate, so it follows HasFetus if
        /// that changed while the screen was in the background.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();

            bool hasFetus = LoginProfileFinishViewModel.HasFetus;
            Button babyLoginButton = FindViewById<Button>(Resource.Id.BabyLoginButton);
            if (hasFetus)
            {
                babyLoginButton.Visibility = ViewStates.Gone;
            }
            else
            {
                babyLoginButton.Visibility = ViewStates.Visible;
            }
        }
        protected override void OnStart()
        {
            base.OnStart();
            Utils.GAManager.SendStartScreen(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            Utils.GAManager.SendFinishScreen(this);
        }

        /// <summary>
        /// base is never called, so the hardware back key does nothing on this screen.
        /// </summary>
        public override void OnBackPressed()
        {
            return;
        }
    }
}
