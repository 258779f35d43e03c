/*
 * Shows the profile confirmation screen, with the personal-information and regulation texts
 * rendered from HTML string resources and a progress dialog bound to IsConnecting. A
 * LoginErrorMessage published on the messenger opens a dialog; its button dismisses the dialog and
 * asks the view model to move to the main view. The subscription token is held from OnCreate until
 * OnDestroy, where it is released. OnStart and OnStop report the screen to analytics, and both
 * back and the up arrow close the activity.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Text;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Base;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using GarviDor.Core.ViewModels;
using MvvmCross;

namespace GarviDor.Droid.Views
{
    [Activity(
        Label = "プロフィール登録　確認",
        ScreenOrientation = ScreenOrientation.Portrait,
        Name = "garvidor.droid.views.LoginProfileConfirmView")]
    public class LoginProfileConfirmView : MvxActionBarActivity
    {
        public LoginProfileConfirmViewModel LoginProfileConfirmViewModel
        {
            get
            {
                return ViewModel as LoginProfileConfirmViewModel;
            }
        }
        protected CustomProgressDialog ProgressDialog;
        private CustomAlertDialog _loginDialog;
        /// <summary>
        /// Resolved when the activity object is constructed, so the MvvmCross container must
        /// already be set up by then.
        /// </summary>
        private IMvxMessenger _messenger = Mvx.Resolve<IMvxMessenger>();
        private MvxSubscriptionToken message;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.LoginProfileConfirmView);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Elevation = 0;

            // Subscribes only if no token is held yet; the token is kept in a field so OnDestroy
            // can unsubscribe the same subscription.
            message = message ?? _messenger.SubscribeOnMainThread<LoginErrorMessage>(ShowErrorDialog);

            ProgressDialog = new CustomProgressDialog(this, "", true, false);
            var set = this.CreateBindingSet<LoginProfileConfirmView, LoginProfileConfirmViewModel>();
            set.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);
            set.Apply();

            // FromHtml turns the resource's markup into styled text, which is set with a Spannable
            // buffer.
            Java.Lang.ICharSequence personalInfoHtml = Html.FromHtml(GetString(Resource.String.PersonalInfo));
            FindViewById<TextView>(Resource.Id.PersonalInfoTextView).SetText(personalInfoHtml, TextView.BufferType.Spannable);

            Java.Lang.ICharSequence regulationHtml = Html.FromHtml(GetString(Resource.String.Rregulation));
            FindViewById<TextView>(Resource.Id.RregulationTextView).SetText(regulationHtml, TextView.BufferType.Spannable);
        }

        /// <summary>
        /// On a null or empty message nothing is shown and the inflated layout is dropped;
        /// otherwise the dialog is shown and its button wired up.
        /// </summary>
        private void ShowErrorDialog(LoginErrorMessage msg)
        {
            View layout = this.BindingInflate(Resource.Layout.LoginProfileDialog, null);
            if (!string.IsNullOrEmpty(msg.Message))
            {
                layout.FindViewById<TextView>(Resource.Id.LoginProfileDialogTextView).Text = msg.Message;
                _loginDialog = new CustomAlertDialog(this, layout);
                _loginDialog.Show();
                layout.FindViewById<Button>(Resource.Id.LoginProfileDialogButton).Click += (a, b) =>
                {
                    _loginDialog.Dismiss();
                    // The argument true is passed through to the view model unchanged.
                    LoginProfileConfirmViewModel.MoveToMainView(true);
                };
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

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // No unsubscribe happens when no subscription was made.
            if (message != null)
            {
                _messenger.Unsubscribe<LoginErrorMessage>(message);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The first Back press closes the screen; repeats and all other keys return false without
        /// calling base, so the activity does no default handling of them.
        /// </summary>
        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back && e.RepeatCount == 0)
            {
                Finish();
                return true;
            }
            return false;
        }
    }
}
