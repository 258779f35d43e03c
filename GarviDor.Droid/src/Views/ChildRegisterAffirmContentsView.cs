/*
 * Runs the confirmation screen shown before a child is registered. OnCreate loads the layout,
 * binds a progress dialog to the view model's IsConnecting flag, and, when child icon and colour
 * choice is enabled, shows the icon area and paints the chosen icon in the chosen colour. The
 * screen subscribes to FetusChildRegisterMessages so that message closes it, and it reports screen
 * start and stop to GAManager.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

using GarviDor.Core.Enums;
using GarviDor.Core.ViewModels;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Core.Utils;
using GarviDor.Droid.Utils;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;

namespace GarviDor.Droid.Views
{
	[Activity(
		Label = "お子さま登録　確認",
		Name = "garvidor.droid.views.ChildRegisterAffirmContentsView",
		ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class ChildRegisterAffirmContentsView : MvxActionBarActivity
	{
		/// <summary>
		/// Created in PrepareProgressDialog, after which its visibility follows the view model
		/// through a binding.
		/// </summary>
		private CustomProgressDialog ProgressDialog;
		private MvxSubscriptionToken _closeViewToken;
		private IMvxMessenger _messenger;

		protected IMvxMessenger Messenger
		{
			get
			{
				// Resolved once on first use, so OnCreate and OnDestroy work with the same
				// messenger.
				_messenger = _messenger ?? Mvx.Resolve<IMvxMessenger>();
				return _messenger;
			}
		}

		public ChildRegisterAffirmContentsViewModel ChildRegisterAffirmContentsViewModel { get { return ViewModel as ChildRegisterAffirmContentsViewModel; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.ChildRegisterAffirmContentsView);
			//set progress dialog
			PrepareProgressDialog();

			this.SupportActionBar.NavigationMode = (int)ActionBarNavigationMode.Standard;
			this.SupportActionBar.Elevation = 0;
			this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			var _childRegisterChooseLinearLayout = FindViewById<LinearLayout>(Resource.Id.childRegister_linearLayout);
			if (SettingsManager.Settings.ChildIconAndColorChooseEnabled)
			{
				_childRegisterChooseLinearLayout.Visibility = ViewStates.Visible;
				SetChildIconImage();
			}

			// The null check keeps a second subscription from replacing the token; OnDestroy
			// releases it.
			_closeViewToken = _closeViewToken ?? Messenger.SubscribeOnMainThread<FetusChildRegisterMessages>(ClosePage);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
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

		private void PrepareProgressDialog()
		{
			ProgressDialog = new CustomProgressDialog(this, "", true, false);

			var set = this.CreateBindingSet<ChildRegisterAffirmContentsView, ChildRegisterAffirmContentsViewModel>();
			// The dialog shows while IsConnecting is true and hides when it turns false.
			set.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);
			set.Apply();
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
			if (_closeViewToken != null)
			{
				// Releasing the token stops the messenger from calling ClosePage on a destroyed
				// screen.
				Messenger.Unsubscribe<FetusChildRegisterMessages>(_closeViewToken);
			}
		}

		private void ClosePage(FetusChildRegisterMessages message)
		{
			Finish();
		}

		/// <summary>
		/// Needs the view model to be set, since both the colour and the icon style come from it.
		/// </summary>
		public void SetChildIconImage()
		{
			var DefaultIconImage = FindViewById<ImageView>(Resource.Id.childRegisterAffirmContentsViewChildIconImage);

			string StrColor = "";
			// The same integer ChildIconColor is read as a FetusIconColorType when baby colour
			// choice is on and as a ChildIconColorType otherwise, and that enum's description
			// gives the hex colour.
			if (SettingsManager.Settings.BabyIconAndColorChooseEnabled)
			{
				StrColor = EnumUtil<FetusIconColorType>.DisplayDescription((FetusIconColorType)ChildRegisterAffirmContentsViewModel.ChildIconColor);
			}
			else
			{
				StrColor = EnumUtil<ChildIconColorType>.DisplayDescription((ChildIconColorType)ChildRegisterAffirmContentsViewModel.ChildIconColor);
			}
			Color HexValue = Color.ParseColor("#" + StrColor);
			// A single empty state set matches every state, so the one colour tints the icon
			// whatever its state.
			ColorStateList cslist = new ColorStateList(new int[][] { new int[] { } }, new int[] { (int)HexValue });

			var StrIconImageType = EnumUtil<ChildIconImageType>.DisplayDescription((ChildIconImageType)ChildRegisterAffirmContentsViewModel.ChildIconImageStyle);
			var ImageName = StrIconImageType + "_ll_blue_on_xxhdpi";
			// The icon style's description plus a fixed suffix forms the image name, which
			// FileUtil.GetDrawResourceID turns into the id loaded below.
			int resId = FileUtil.GetDrawResourceID(this, ImageName);
			DefaultIconImage.SetImageResource(resId);
			// The image must be loaded first so that Drawable holds it when the tint is applied.
			DefaultIconImage.SetImageDrawable(MetricsUtil.TintDrawable(DefaultIconImage.Drawable, cslist));
		}
	}
}
