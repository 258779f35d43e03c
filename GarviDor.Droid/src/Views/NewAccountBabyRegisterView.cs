/*
 * Runs the phone-registration screen for an unborn baby: it binds a progress dialog to the view
 * model, lets the user pick an expected birth date and, when the setting allows it, an icon colour
 * from a radio group. Picked values go straight into NewAccountBabyRegisterViewModel, while the
 * radio group's listener redraws every colour button as a filled circle with a ring on the checked
 * one. A messenger subscription made in OnCreate closes the screen when a
 * FetusChildRegisterMessages arrives and is removed in OnDestroy; both back paths call the view
 * model's GoBack.
 */
using System;
using Android.App;
using Android.OS;
using GarviDor.Core.ViewModels;
using Android.Widget;
using GarviDor.Core.Utils;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Binding.BindingContext;
using Android.Views;
using MvvmCross;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Core.Enums;
using Android.Graphics;
using Android.Graphics.Drawables;
using GarviDor.Droid.Utils;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// The window resizes when the soft keyboard opens, and the keyboard is asked to show as soon
    /// as the screen appears.
    /// </summary>
    [Activity(Label = "おなかの赤ちゃんの登録", Name = "garvidor.droid.views.NewAccountBabyRegisterView", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = Android.Views.SoftInput.AdjustResize | Android.Views.SoftInput.StateVisible)]
    public class NewAccountBabyRegisterView : MvxActionBarWithKeyBoradToolBarActivity, RadioGroup.IOnCheckedChangeListener
    {
        DatePickerDialog _birthdayPickerDialog;
        MvxSubscriptionToken _closeViewToken;

        protected CustomProgressDialog ProgressDialog;
        RadioGroup _babyRegisterIconColorRadioGroup;

        /// <summary>
        /// Screen density from MetricsUtil, used to turn the dp sizes in ChangeChildColorSelecter
        /// into pixels.
        /// </summary>
        float density;
        IMvxMessenger _messenger;
        protected IMvxMessenger Messenger
        {
            get
            {
                // Resolved from the MvvmCross container on first use and kept, so later calls
                // reuse the same messenger.
                _messenger = _messenger ?? Mvx.Resolve<IMvxMessenger>();
                return _messenger;
            }
        }

        /// <summary>
        /// Null if the bound ViewModel is some other type, so the members below that use it assume
        /// the matching view model.
        /// </summary>
        public NewAccountBabyRegisterViewModel NewAccountBabyRegisterViewModel => ViewModel as NewAccountBabyRegisterViewModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.NewAccountBabyRegisterView);

            // MetricsUtils作ったので、こっちに置きかえた
            density = MetricsUtil.GetDensity(this);

            scrollView = FindViewById<ScrollView>(Resource.Id.babyRegisterScrollView);
            // The dialog's visibility follows IsConnecting through the binding set below.
            ProgressDialog = new CustomProgressDialog(this, "", true, false);

            var set = this.CreateBindingSet<NewAccountBabyRegisterView, NewAccountBabyRegisterViewModel>();
            set.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsConnecting);
            set.Apply();

            var babyRegisterInputViewBirthdayTextView = FindViewById<TextView>(Resource.Id.babyRegisterInputViewBirthdayTextView);
            // DatePickerDialog counts months from zero, so the current month is reduced by one to
            // open on today.
            _birthdayPickerDialog = new DatePickerDialog(this, 3, OnDateSet, DateTime.Now.Year, DateTime.Now.Month - 1, DateTime.Now.Day);
            babyRegisterInputViewBirthdayTextView.Click += (sender, e) =>
            {
                _birthdayPickerDialog.Show();
            };
            // バックボタンの表示
            SupportActionBar.NavigationMode = Android.Support.V7.App.ActionBar.NavigationModeStandard;
            SupportActionBar.Elevation = 0;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            var childColorSelectLayout = FindViewById<LinearLayout>(Resource.Id.baby_linearLayout);
            _babyRegisterIconColorRadioGroup = FindViewById<RadioGroup>(Resource.Id.babyRegisterIconColorRadioGroup);
            // The listener is attached before any button is checked below, so checking a button in
            // OnCreate already runs OnCheckedChanged, storing the colour and drawing the circles.
            _babyRegisterIconColorRadioGroup.SetOnCheckedChangeListener(this);

            // Subscribes only if no token is held yet; a received message simply finishes this
            // activity through ClosePage.
            _closeViewToken = _closeViewToken ?? Messenger.SubscribeOnMainThread<FetusChildRegisterMessages>(ClosePage);

            InitKeyboardToolBar();

            var openRegisterButton = FindViewById<Button>(Resource.Id.OpenChildRegister);
            openRegisterButton.Click += (a, b) =>
            {
                GarviDor.Droid.Utils.GAManager.SendEvent("おなかの赤ちゃんの登録", "タップ", "お子さまを続けて登録", null);
            };

            var registerCompleteButton = FindViewById<Button>(Resource.Id.OpenIDView);
            registerCompleteButton.Click += (a, b) =>
            {
                GarviDor.Droid.Utils.GAManager.SendEvent("おなかの赤ちゃんの登録", "タップ", "登録完了", null);
            };

            ////select child icon and color
            if (SettingsManager.Settings.BabyIconAndColorChooseEnabled)
            {
                childColorSelectLayout.Visibility = ViewStates.Visible;
                // Zero, the int default, means no colour chosen yet, so the first button is
                // checked; otherwise the stored colour is restored.
                if (NewAccountBabyRegisterViewModel.ChildIconColor != default(int))
                {
                    initBackViewIconColorButton(NewAccountBabyRegisterViewModel.ChildIconColor);
                }
                else
                {
                    ((RadioButton)_babyRegisterIconColorRadioGroup.GetChildAt(0)).Checked = true;
                }
            }
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // On each touch-down, the keyboard is hidden when CommonFunction decides the touch
            // lies outside the focused input, and the event then goes through the normal dispatch.
            if (ev.Action == MotionEventActions.Down)
            {
                View v = CurrentFocus;
                if (CommonFunction.IsShouldHideInput(v, ev))
                {
                    var imm = (Android.Views.InputMethods.InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
                    if (imm != null)
                    {
                        imm.HideSoftInputFromWindow(v.WindowToken, 0);
                    }
                }
                return base.DispatchTouchEvent(ev);
            }

            // Other actions go to the window first and fall back to OnTouchEvent when no view
            // consumes them.
            if (Window.SuperDispatchTouchEvent(ev))
            {
                return true;
            }
            return OnTouchEvent(ev);
        }

        /// <summary>
        /// On Pickerの時のイベント
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">DateSetEventArgs.</param>
        public void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            NewAccountBabyRegisterViewModel.BabyExpectBirthDate = e.Date;
            // The DateTime is kept for saving and a formatted year/month/day text with Japanese
            // markers is shown in the bound field.
            NewAccountBabyRegisterViewModel.Birthday = e.Date.ToString("yyyy年MM月dd日");
        }

        /// <summary>
        /// On戻るナビ基礎機能のバックボタン
        /// </summary>
        /// <returns>The options item selected.</returns>
        /// <param name="item">Item.</param>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                NewAccountBabyRegisterViewModel.GoBack();
                // The view model is told first, then the activity is closed explicitly, because
                // handling the Home item does not finish it.
                Finish();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// On戻るボタン判断
        /// </summary>
        public override void OnBackPressed()
        {
            // Here the base call closes the screen and GoBack runs afterwards.
            base.OnBackPressed();
            NewAccountBabyRegisterViewModel.GoBack();
        }

        protected override void OnStart()
        {
            GAManager.SendScreen("おなかの赤ちゃんの登録");
            // Each return to the screen starts scrolled to the top.
            scrollView.ScrollTo(0, 0);
            base.OnStart();
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (_closeViewToken != null)
            {
                // Removes the close-page subscription so a later message does not reach this
                // destroyed activity.
                Messenger.Unsubscribe<FetusChildRegisterMessages>(_closeViewToken);
            }
        }

        void ClosePage(FetusChildRegisterMessages message)
        {
            Finish();
        }

        //この下はChildカラー用
        public void OnCheckedChanged(RadioGroup group, int checkedId)
        {
            ////Color
            if (SettingsManager.Settings.BabyIconAndColorChooseEnabled)
            {
                // Buttons map to enum members out of their visual naming order: yellow is
                // ImgColor_1, green ImgColor_2, red ImgColor_3 and blue ImgColor_4. Ids other than
                // these four change nothing.
                if (checkedId == Resource.Id.babyRegisterColorRadioYellowButton)
                {
                    NewAccountBabyRegisterViewModel.ChildIconColor = (int)FetusIconColorType.ImgColor_1;
                    ChangeChildColorSelecter();
                }
                else if (checkedId == Resource.Id.babyRegisterColorRadioRedButton)
                {
                    NewAccountBabyRegisterViewModel.ChildIconColor = (int)FetusIconColorType.ImgColor_3;
                    ChangeChildColorSelecter();
                }
                else if (checkedId == Resource.Id.babyRegisterColorRadioGreenButton)
                {
                    NewAccountBabyRegisterViewModel.ChildIconColor = (int)FetusIconColorType.ImgColor_2;
                    ChangeChildColorSelecter();
                }
                else if (checkedId == Resource.Id.babyRegisterColorRadioBlueButton)
                {
                    NewAccountBabyRegisterViewModel.ChildIconColor = (int)FetusIconColorType.ImgColor_4;
                    ChangeChildColorSelecter();
                }
            }
        }

        public void ChangeChildColorSelecter()
        {
            // Child index i is always drawn with the colour of ImgColor_(i+1), so the group must
            // hold no more buttons than there are ImgColor_ members, or Enum.Parse throws.
            for (int i = 0; i < _babyRegisterIconColorRadioGroup.ChildCount; i++)
            {
                RadioButton childColorSelectButton = (RadioButton)_babyRegisterIconColorRadioGroup.GetChildAt(i);
                string childColorCode = EnumUtil<FetusIconColorType>.DisplayDescription(
                    (FetusIconColorType)Enum.Parse(typeof(FetusIconColorType), "ImgColor_" + (i + 1), true));
                // The enum's display description supplies the hex digits; the "#" is added here so
                // ParseColor accepts it.
                Color statusColor = Color.ParseColor("#" + childColorCode);

                //RadioButtonの丸いアイコンの色作り Padding入れてない
                GradientDrawable childColorDrawableCircle = new GradientDrawable();
                childColorDrawableCircle.SetShape(ShapeType.Oval); // 円形
                childColorDrawableCircle.SetUseLevel(false);
                childColorDrawableCircle.SetColor(statusColor);

                // Sizes are in dp: at density 2.0 the circle is 108 by 108 pixels and the ring
                // below is 10 pixels wide.
                childColorDrawableCircle.SetSize((int)(54 * density), (int)(54 * density));

                if (childColorSelectButton.Checked)
                {
                    // Only the checked button gets a ring; the others are redrawn without one,
                    // which clears the previous selection.
                    childColorDrawableCircle.SetStroke((int)(5 * density), this.Resources.GetColor(Resource.Color.ChildRegisterContentsViewClassChangeChildColorSelecter));
                }

                // The circle is placed above the button text, replacing any earlier drawable.
                childColorSelectButton.SetCompoundDrawablesWithIntrinsicBounds(null, childColorDrawableCircle, null, null);
            }
        }

        /// <summary>
        /// Checks the button at index n-1 for ImgColor_n; an unknown value checks nothing, but the
        /// circles are still redrawn.
        /// </summary>
        public void initBackViewIconColorButton(int childIcon)
        {
            if (childIcon == (int)FetusIconColorType.ImgColor_1)
            {
                ((RadioButton)_babyRegisterIconColorRadioGroup.GetChildAt(0)).Checked = true;
            }
            else if (childIcon == (int)FetusIconColorType.ImgColor_2)
            {
                ((RadioButton)_babyRegisterIconColorRadioGroup.GetChildAt(1)).Checked = true;
            }
            else if (childIcon == (int)FetusIconColorType.ImgColor_3)
            {
                ((RadioButton)_babyRegisterIconColorRadioGroup.GetChildAt(2)).Checked = true;
            }
            else if (childIcon == (int)FetusIconColorType.ImgColor_4)
            {
                ((RadioButton)_babyRegisterIconColorRadioGroup.GetChildAt(3)).Checked = true;
            }
            // Redraws even when the checked button was already selected and the listener did not
            // fire.
            ChangeChildColorSelecter();
        }
    }
}
