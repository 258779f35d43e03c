/*
 * Shows the confirmation screen for registering an unborn child, with an up button and the shared
 * main menu. On creation it binds a progress dialog's visibility to the view model's IsConnecting
 * flag. It also subscribes on the main thread to FetusChildRegisterMessages, and any such message
 * closes the screen; OnDestroy releases that subscription through its stored token. When the
 * icon-and-colour setting is enabled, it makes the icon layout visible and tints the child icon
 * with the colour chosen in the view model. Screen start and stop are reported through GAManager.
 */
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using GarviDor.Core.ViewModels;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Droid.Utils;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Droid.Support.V7.AppCompat;
using Android.Graphics;
using Android.Graphics.Drawables;
using GarviDor.Core.Enums;
using GarviDor.Core.Utils;

namespace GarviDor.Droid.Views
{
    [Activity(Label = "おなかの赤ちゃん登録　確認",
        Name = "garvidor.droid.views.BabyRegisterAffirmContentsView",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class BabyRegisterAffirmContentsView : MvxActionBarActivity
    {
        /// <summary>
        /// Created in PrepareProgressDialog and shown or dismissed only through the binding to
        /// IsConnecting.
        /// </summary>
        CustomProgressDialog ProgressDialog;

        /// <summary>
        /// Kept so OnDestroy can unsubscribe; the ?? in OnCreate stops a second subscription if the
        /// field is already set.
        /// </summary>
        private MvxSubscriptionToken _closeViewToken;
        private IMvxMessenger _messenger;

        protected IMvxMessenger Messenger
        {
            get
            {
                // Resolved on first use and cached, so OnCreate and OnDestroy subscribe and
                // unsubscribe on the same messenger reference.
                _messenger = _messenger ?? Mvx.Resolve<IMvxMessenger>();
                return _messenger;
            }
        }

        public BabyRegisterAffirmContentsViewModel BabyRegisterAffirmContentsViewModel
        {
            // The as cast yields null when the activity's ViewModel is of another type.
            get { return ViewModel as BabyRegisterAffirmContentsViewModel; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.BabyRegisterAffirmContentsView);

            // Runs after base.OnCreate so the binding set has a view model to bind the dialog to.
            PrepareProgressDialog();

            SupportActionBar.NavigationMode = (int)ActionBarNavigationMode.Standard;
            SupportActionBar.Elevation = 0;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);


            // ClosePage ignores the message contents, so any publication of this type finishes
            // this activity.
            _closeViewToken = _closeViewToken ?? Messenger.SubscribeOnMainThread<FetusChildRegisterMessages>(ClosePage);


            LinearLayout linearLayout = FindViewById<LinearLayout>(Resource.Id.babyRegister_linearLayout);
            // The layout is only ever switched to Visible here; with the setting off it keeps the
            // visibility from the layout resource and the icon is not tinted.
            if (SettingsManager.Settings.BabyIconAndColorChooseEnabled)
            {
                linearLayout.Visibility = ViewStates.Visible;
                SetChildIconImage();
            }

        }

        private void PrepareProgressDialog()
        {
            // With an empty message and needBackground true, the dialog's OnCreate hides the
            // message text; autoClose defaults to false, so no timeout timer is created.
            ProgressDialog = new CustomProgressDialog(this, "", true);
            var bindingSet = this.CreateBindingSet<BabyRegisterAffirmContentsView, BabyRegisterAffirmContentsViewModel>();
            bindingSet.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);
            bindingSet.Apply();
        }


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The up arrow only finishes this activity; it does not start a parent screen.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }
            if (item.ItemId == Resource.Id.MainMenu)
            {
                ShowMenuView();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            return base.OnCreateOptionsMenu(menu);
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

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Null only if OnCreate never reached the subscription.
            if(_closeViewToken != null)
            {
                Messenger.Unsubscribe<FetusChildRegisterMessages>(_closeViewToken);
            }
        }

        private void ClosePage(FetusChildRegisterMessages message)
        {
            Finish();
        }


        public void SetChildIconImage()
        {
            ImageView mImageChildIcon = FindViewById<ImageView>(Resource.Id.babyRegisterAffirmContentsViewChildIconImage);
            // ChildIconColor is cast to FetusIconColorType, and that enum value's display
            // description is used as hex colour text. ParseColor needs the leading '#', so a
            // description of FF8080 becomes #FF8080. Text that is not a valid colour makes
            // ParseColor throw.
            string colorStr = EnumUtil<FetusIconColorType>.DisplayDescription((FetusIconColorType)BabyRegisterAffirmContentsViewModel.ChildIconColor);
            Color color = Color.ParseColor("#" + colorStr);
            // A single empty state set matches every view state, so the icon gets this one colour
            // whether it is pressed, selected or idle.
            ColorStateList colors = new ColorStateList(
            new int[][] { new int[0] },
            new[] { (int)color });
            // The icon's current drawable goes to MetricsUtil.TintDrawable, and whatever that
            // returns replaces the image.
            mImageChildIcon.SetImageDrawable((MetricsUtil.TintDrawable(mImageChildIcon.Drawable, colors)));
        }
    }
}
