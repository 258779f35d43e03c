/*
 * Shows the multi-language screen as a full-screen activity with its action bar hidden, and shows
 * a progress dialog for as long as the view model's IsConnecting is true. Screen start and stop
 * are reported to GAManager. The back button is swallowed, so pressing it never leaves this
 * screen.
 */
using Android.App;
using Android.Graphics;
using Android.Widget;
using Android.OS;
using Android.Views;
using Android.Content;
using MvvmCross.Platforms.Android.Views;
using Android.Graphics.Drawables;
using Android.Support.V4.App;
using GarviDor.Droid.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Core.Utils;
using Android.Content.PM;
using MvvmCross.Platforms.Android;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;

namespace GarviDor.Droid.Views
{
    [Activity(
        Name = "garvidor.droid.views.MultiLanguageView",
        ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = LaunchMode.SingleInstance
    )]
    public class MultiLanguageView : MvxActionBarActivity
    {
        #region actionbar
        CustomProgressDialog ProgressDialog;
        #endregion

        /// <summary>
        /// Uses an as-cast, so it is null when the bound view model is of another type.
        /// </summary>
        public MultiLanguageViewModel MultiLanguageViewModel
        {
            get { return this.ViewModel as MultiLanguageViewModel; }
        }

        #region Override Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.MultiLanguageView);
            this.SupportActionBar.Hide();

            PrepareProgressDialog();
        }

        void PrepareProgressDialog()
        {
            // The dialog has to exist before the binding set is applied, so that the binding has a
            // target. Its Visible property then follows IsConnecting.
            ProgressDialog = new CustomProgressDialog(this, "", true, false);
            var set = this.CreateBindingSet<MultiLanguageView, MultiLanguageViewModel>();
            set.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);
            set.Apply();
        }

        protected override void OnStart()
        {
            base.OnStart();
            GarviDor.Droid.Utils.GAManager.SendStartScreen(this);
        }

        protected override void OnStop()
        {
            base.OnStop();
            GarviDor.Droid.Utils.GAManager.SendFinishScreen(this);
        }

        /// <summary>
        /// Does not call the base method, so pressing back neither finishes nor leaves the
        /// activity.
        /// </summary>
        public override void OnBackPressed()
        {
        }
        #endregion
    }
}
