/*
 * Shows the screen that follows a completed child registration, changing its picture, text and
 * buttons in OnResume from view-model flags. Two link rows open a confirmation dialog before
 * handing a web address to OpenWebBrowser. Pressing Back publishes FetusChildRegisterMessages,
 * which closes the subscribed ChildRegisterContentsView, and then finishes this screen too.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Content.PM;
using Android.Graphics;
using Android.Content.Res;
using Android.Views;
using Android.Views.InputMethods;

using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;

using GarviDor.Droid.Utils;
using GarviDor.Core.ViewModels;
using GarviDor.Core.Utils;
using MvvmCross.Plugin.Messenger;
using GarviDor.Core.ViewModels.Messages;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// Single-top launch reuses this activity when it is already on top of the stack instead of
    /// stacking a copy.
    /// </summary>
    [Activity(Name = "garvidor.droid.views.ChildRegisterFinishContentsView", Theme = "@style/Theme.AppCompat.Light.NoActionBar", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChildRegisterFinishContentsView : MvxActionBarActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ChildRegisterFinishContentsView);

            _finishImageView = FindViewById<ImageView>(Resource.Id.ChildRegisterFinishImageView);
            _finishTextView = FindViewById<TextView>(Resource.Id.ChildRegisterFinishTextView);
            _finishLinearLayout = FindViewById<LinearLayout>(Resource.Id.ChildRegisterLorrimexLinearLayout);
            _fetusRegisterButton = FindViewById<Button>(Resource.Id.FetusRegisterButton);

            RelativeLayout openGestationMethodViewCommand = FindViewById<RelativeLayout>(Resource.Id.OpenGestationMethodViewCommand);
            RelativeLayout ChildPreferredLifeCommand = FindViewById<RelativeLayout>(Resource.Id.OpenParentingMethodViewCommand);

            openGestationMethodViewCommand.Click += (sender, e) =>
            {
                // Both rows pass the same address through the confirmation dialog; string.Format
                // has no placeholders here, so the text is unchanged.
                ShowConfirmDialog(string.Format("http://www.prefecture.example/cnt/f532715/p1087015.html"));
            };

            ChildPreferredLifeCommand.Click += (sender, e) =>
            {
                ShowConfirmDialog(string.Format("http://www.prefecture.example/cnt/f532715/p1087015.html"));
            };

        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            switch (keyCode)
            {
                case Keycode.Back:
                    // A repeat count of zero limits this to the first Back event, so holding the
                    // key does not publish the message again.
                    if (e.RepeatCount == 0)
                    {
                        // Publishing before Finish lets the registration form close as well, so
                        // Back does not return to it.
                        Messenger.Publish(new FetusChildRegisterMessages(this));
                        this.Finish();
                        return true;
                    }
                    break;

            }
            // Keys other than an initial Back return false without reaching the base handler.
            return false;
        }

        protected override void OnStart()
        {
            base.OnStart();

            // GA
            GAManager.SendStartScreen(this);
        }

        /// <summary>
        /// 画面終了時
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            // GA
            GAManager.SendFinishScreen(this);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // HasFetus hides the fetus registration button; the flags are checked on each resume,
            // not only once at creation.
            if (ChildRegisterFinishContentsViewModel.HasFetus)
            {
                _fetusRegisterButton.Visibility = ViewStates.Gone;
            }

            if (ChildRegisterFinishContentsViewModel.IsScheduler())
            {
                _finishImageView.SetBackgroundResource(Resource.Drawable.pen8_xxhdpi);
                _finishTextView.Text = "ご登録ありがとうございます！";
                _finishLinearLayout.Visibility = ViewStates.Visible;
            }

            // This runs after the scheduler case, so coming from settings hides the thank-you text
            // even when both flags hold.
            if(ChildRegisterFinishContentsViewModel.IsFromSetting)
            {
                _finishImageView.SetBackgroundResource(Resource.Drawable.pen8_xxhdpi);
                _finishTextView.Visibility = ViewStates.Gone;
            }

        }

        public void ShowConfirmDialog(string url)
        {
            // Create gives an AlertDialog directly; it can be cancelled with Back or an outside
            // tap, and only OK opens the address.
            var builder = new AlertDialog.Builder(this).Create();
            builder.SetTitle("確認");
            builder.SetMessage("外部サイトへリンクします。よろしいですか？");
            builder.SetCancelable(true);
            builder.SetButton("OK", (s, e) =>
            {
                OpenWebBrowser(url);
            });
            builder.Show();
        }

        public ChildRegisterFinishContentsViewModel ChildRegisterFinishContentsViewModel
        {
            get { return ViewModel as ChildRegisterFinishContentsViewModel; }
        }

        public IMvxMessenger Messenger
        {
            get
            {
                // Resolved lazily on first use and cached for later Back presses.
                _messenger = _messenger ?? Mvx.Resolve<IMvxMessenger>();
                return _messenger;
            }
        }

        private ImageView _finishImageView;
        private TextView _finishTextView;
        private LinearLayout _finishLinearLayout;
        private IMvxMessenger _messenger;
        private Button _fetusRegisterButton;
    }
}
