/*
 * Runs the screen for registering an expected baby, where the user picks a gender, an expected
 * birth date and, when a setting allows it, an icon colour. OnCreate loads the layout, binds the
 * gender radio buttons to the view model, wires the date dialog and colour group, and subscribes
 * to FetusChildRegisterMessages so the screen closes itself. Date and colour choices are written
 * straight into the view model from the dialog and radio callbacks. Touch handling hides the soft
 * keyboard when a press lands outside the focused text field and moves focus to the scroll view.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.InputMethods;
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
		Label = "おなかの赤ちゃん登録",
		Name = "garvidor.droid.views.BabyRegisterContentsView",
		ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait,
		WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateVisible)]
	public class BabyRegisterContentsView : MvxActionBarWithKeyBoradToolBarActivity, RadioGroup.IOnCheckedChangeListener, View.IOnTouchListener
	{
		private RadioButton radioBoyBtn, radioGirlBtn, radioUnknownBtn;
		private DatePickerDialog _birthdayPickerDialog;
		private MvxSubscriptionToken _closeViewToken;
		private RadioGroup _babyRegisterIconColorRadioGroup;
		/// <summary>
		/// Screen density from MetricsUtil, filled in OnCreate; ChangeChildColorSelecter multiplies
		/// its 54 and 5 unit sizes by it, so it must be set before any colour is drawn.
		/// </summary>
		private float density;
		private IMvxMessenger _messenger;

		protected IMvxMessenger Messenger
		{
			get
			{
				// Resolved once on first use and then reused, so the subscribe in OnCreate and the
				// unsubscribe in OnDestroy go to the same messenger.
				_messenger = _messenger ?? Mvx.Resolve<IMvxMessenger>();
				return _messenger;
			}
		}

		public BabyRegisterContentsViewModel BabyRegisterContentsViewModel { get { return ViewModel as BabyRegisterContentsViewModel; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.BabyRegisterContentsView);
			density = MetricsUtil.GetDensity(this);

			radioBoyBtn = FindViewById<RadioButton>(Resource.Id.babyRegisterGenderBoyRadioButton);
			radioGirlBtn = FindViewById<RadioButton>(Resource.Id.babyRegisterGenderGirlRadioButton);
			radioUnknownBtn = FindViewById<RadioButton>(Resource.Id.babyRegisterGenderUnknownRadioButton);

			scrollView = FindViewById<ScrollView>(Resource.Id.babyRegisterScrollView);
			// Making the scroll view focusable lets OnTouch pull focus onto it, away from a text
			// field.
			scrollView.Focusable = true;
			scrollView.FocusableInTouchMode = true;
			scrollView.SetOnTouchListener(this);

			var set = this.CreateBindingSet<BabyRegisterContentsView, BabyRegisterContentsViewModel>();

			var _babyRegisterIconColorChooseLinearLayout = FindViewById<LinearLayout>(Resource.Id.baby_linearLayout);
			_babyRegisterIconColorRadioGroup = FindViewById<RadioGroup>(Resource.Id.babyRegisterIconColorRadioGroup);
			// The listener is registered before the first colour child is checked, so if that
			// check changes the selection it goes through OnCheckedChanged, which sets the view
			// model colour and draws the circles.
			_babyRegisterIconColorRadioGroup.SetOnCheckedChangeListener(this);
			((RadioButton)_babyRegisterIconColorRadioGroup.GetChildAt(0)).Checked = true;
			// The colour chooser layout is only shown when the setting is on; OnCheckedChanged
			// checks the same setting before touching the view model.
			if (SettingsManager.Settings.BabyIconAndColorChooseEnabled)
			{
				_babyRegisterIconColorChooseLinearLayout.Visibility = ViewStates.Visible;
				FindViewById<View>(Resource.Id.mainViewDivider).Visibility = ViewStates.Invisible;
			}

			set.Bind(radioBoyBtn).For(btn => btn.Checked).To(vm => vm.IsMaleSelected);
			set.Bind(radioGirlBtn).For(btn => btn.Checked).To(vm => vm.IsFemaleSelected);
			set.Bind(radioUnknownBtn).For(btn => btn.Checked).To(vm => vm.IsUnKnowSelected);

			// The three gender bindings take effect only once Apply runs.
			set.Apply();

			// The date dialog opens on today; Android counts months from zero, so in March Month 3
			// is passed as 2.
			var birthTextView = FindViewById<TextView>(Resource.Id.babyRegisterInputViewBirthdayTextView);

			// Initialize Date Dialog
			_birthdayPickerDialog = new DatePickerDialog(this, AlertDialog.ThemeHoloLight, OnDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
			birthTextView.Click += (sender, e) =>
			{
				_birthdayPickerDialog.Show();
			};

			SupportActionBar.NavigationMode = (int)ActionBarNavigationMode.Standard;
			SupportActionBar.Elevation = 0;
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			// The null check keeps a second subscription from replacing the token; OnDestroy
			// releases it.
			_closeViewToken = _closeViewToken ?? Messenger.SubscribeOnMainThread<FetusChildRegisterMessages>(ClosePage);

			InitKeyboardToolBar();
		}

		/// <summary>
		/// On a press, the keyboard is hidden first when isShouldHideInput allows it, then the
		/// event is dispatched as usual; other actions go to the window and fall back to
		/// OnTouchEvent when it does not consume them.
		/// </summary>
		public override bool DispatchTouchEvent(MotionEvent ev)
		{
			if (ev.Action == MotionEventActions.Down)
			{
				View v = CurrentFocus;
				if (isShouldHideInput(v, ev))
				{

					InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
					if (imm != null)
					{
						imm.HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.None);
					}
				}
				return base.DispatchTouchEvent(ev);
			}

			if (Window.SuperDispatchTouchEvent(ev))
			{
				return true;
			}
			return OnTouchEvent(ev);
		}

		/// <summary>
		/// Returns true only when the focused view is an EditText and the touch lies outside its
		/// window rectangle; with no focus or another view type it returns false.
		/// </summary>
		public bool isShouldHideInput(View v, MotionEvent ev)
		{
			if ((v != null) && (v is EditText))
			{
				int[] leftTop = { 0, 0 };
				v.GetLocationInWindow(leftTop);
				int left = leftTop[0], top = leftTop[1], bottom = top + v.Height, right = left
						+ v.Width;
				// For a field at left 100, top 200, 300 wide and 50 tall, a touch at (150, 220) is
				// inside and keeps the keyboard, while (50, 220) hides it; a touch exactly on an
				// edge counts as outside.
				if (ev.GetX() > left && ev.GetX() < right && ev.GetY() > top && ev.GetY() < bottom)
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Stores the picked date and a display string made of the zero-padded year, month and day
		/// with the Japanese year, month and day markers.
		/// </summary>
		public void OnDateSet(Object sender, DatePickerDialog.DateSetEventArgs e)
		{
			BabyRegisterContentsViewModel.BabyExpectBirthDate = e.Date;
			BabyRegisterContentsViewModel.Birthday = e.Date.ToString("yyyy年MM月dd日");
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

		protected override void OnStart()
		{
			// Returns the scroll view to the top each time the screen becomes visible.
			scrollView.ScrollTo(0, 0);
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
				Messenger.Unsubscribe<FetusChildRegisterMessages>(_closeViewToken);
			}
		}

		/// <summary>
		/// Any FetusChildRegisterMessages closes the screen; the main-thread subscription keeps
		/// Finish on the UI thread.
		/// </summary>
		private void ClosePage(FetusChildRegisterMessages message)
		{
			Finish();
		}


		public void OnCheckedChanged(RadioGroup group, int checkedId)
		{
			// The enum values do not follow the button order: red is ImgColor_2 (stored as 3) and
			// green ImgColor_3 (stored as 2).
			if (SettingsManager.Settings.BabyIconAndColorChooseEnabled)
			{
				if (checkedId == Resource.Id.babyRegisterColorRadioYellowButton)
				{
					BabyRegisterContentsViewModel.ChildIconColor = (Int32)FetusIconColorType.ImgColor_1;
					ChangeChildColorSelecter();
				}
				else if (checkedId == Resource.Id.babyRegisterColorRadioRedButton)
				{
					BabyRegisterContentsViewModel.ChildIconColor = (Int32)FetusIconColorType.ImgColor_2;
					ChangeChildColorSelecter();
				}
				else if (checkedId == Resource.Id.babyRegisterColorRadioGreenButton)
				{
					BabyRegisterContentsViewModel.ChildIconColor = (Int32)FetusIconColorType.ImgColor_3;
					ChangeChildColorSelecter();
				}
				else if (checkedId == Resource.Id.babyRegisterColorRadioBlueButton)
				{
					BabyRegisterContentsViewModel.ChildIconColor = (Int32)FetusIconColorType.ImgColor_4;
					ChangeChildColorSelecter();
				}
			}
		}

		/// <summary>
		/// Redraws every colour button as a circle: the button at index i gets the colour from the
		/// description of ImgColor_{i+1}, and only the checked one gets an outline.
		/// </summary>
		public void ChangeChildColorSelecter()
		{
			for (var i = 0; i < _babyRegisterIconColorRadioGroup.ChildCount; i++)
			{
				var icon = (RadioButton)_babyRegisterIconColorRadioGroup.GetChildAt(i);
				var iconColorNo = String.Format("ImgColor_{0}", (i + 1));
				// The name is parsed ignoring case; a child index with no matching enum member
				// makes Enum.Parse throw.
				var HexValue = EnumUtil<GarviDor.Core.Enums.FetusIconColorType>.DisplayDescription((FetusIconColorType)Enum.Parse(typeof(FetusIconColorType), iconColorNo, true));
				var CircleIconColor = Color.ParseColor("#" + HexValue);
				var shape = new GradientDrawable();
				shape.SetShape(ShapeType.Oval);
				shape.SetUseLevel(false);
				shape.SetColor(CircleIconColor);
				// At density 3.0 the circle is 162 pixels across and the outline below is 15
				// pixels wide.
				shape.SetSize((int)(54 * density), (int)(54 * density));
				if (icon.Checked)
				{
					shape.SetStroke((int)(5 * density), this.Resources.GetColor(Resource.Color.ChildRegisterContentsViewClassChangeChildColorSelecter));
				}
				icon.SetCompoundDrawablesWithIntrinsicBounds(null, shape, null, null);
			}
		}
		/// <summary>
		/// Focus moves to the touched view, and returning false leaves the touch for the scroll
		/// view to scroll.
		/// </summary>
		public bool OnTouch(View v, MotionEvent e)
		{
			v.RequestFocusFromTouch();
			return false;
		}
	}
}
