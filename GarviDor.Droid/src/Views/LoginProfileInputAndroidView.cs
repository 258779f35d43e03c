/*
 * Collects profile input: gender, area, zip code and birthday. OnCreate binds the three gender
 * radio buttons and the progress dialog to the view model. It sets the address notice, zip-code
 * sample and neutral-gender option from SettingsManager. Tapping the birthday field opens a date
 * picker bounded by the view model's BirthdayLimit. The chosen date returns as an
 * EndEditingDateMessage, which UpdateDateField writes into BirthDayTime and the formatted
 * Birthday. Touch dispatch hides the keyboard when a tap lands outside the focused EditText, and
 * the date-message subscription made in OnCreate is removed in OnDestroy.
 */
using System;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Binding.BindingContext;
using Android.Widget;
using Android.Views.InputMethods;
using Android.App;
using MvvmCross;
using GarviDor.Core.ViewModels;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Core.Utils;
using GarviDor.Droid.Views.Extensions;
using Android.Content.PM;
using Android.Content;

namespace GarviDor.Droid.Views
{
    [Activity(
        Label = "プロフィール登録",
        LaunchMode = LaunchMode.SingleTask,
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateVisible,
        Name = "garvidor.droid.views.LoginProfileInputAndroidView")]
    public class LoginProfileInputAndroidView : MvxActionBarWithKeyBoradToolBarActivity
    {
        public LoginProfileInputAndroidViewModel LoginProfileInputAndroidViewModel
        {
            get
            {
                // Yields null if the bound ViewModel is another type; the class uses it without
                // null checks.
                return ViewModel as LoginProfileInputAndroidViewModel;
            }
        }
        private MvxSubscriptionToken _datePickerMessageToken;
        protected CustomProgressDialog ProgressDialog;
        
        private IMvxMessenger _messenger;
        /// <summary>
        /// The messenger is resolved on first access and cached in _messenger for later calls.
        /// </summary>
        protected IMvxMessenger Messenger
        {
            get
            {
                _messenger = _messenger ?? Mvx.Resolve<IMvxMessenger>();
                return _messenger;
            }
        }
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.LoginProfileInputAndroidView);

            // The token is kept so OnDestroy can remove exactly this subscription.
            _datePickerMessageToken = Messenger.SubscribeOnMainThread<EndEditingDateMessage>(UpdateDateField);
            ProgressDialog = new CustomProgressDialog(this, "", true, false);

            RadioButton LoginProfileInputViewMaleRadioButton = FindViewById<RadioButton>(Resource.Id.LoginProfileInputViewMaleRadioButton);
            RadioButton LoginProfileInputViewFemaleRadioButton = FindViewById<RadioButton>(Resource.Id.LoginProfileInputViewFemaleRadioButton);
            RadioButton LoginProfileInputViewNeutralRadioButton = FindViewById<RadioButton>(Resource.Id.LoginProfileInputViewNeutralRadioButton);
            TextView LoginProfileInputViewGenderDescriptionTextView = FindViewById<TextView>(Resource.Id.LoginProfileInputViewGenderDescriptionTextView);

            TextView LoginProfileInputViewAreaInfoTextView = FindViewById<TextView>(Resource.Id.LoginProfileInputViewAreaInfoTextView);
            TextView LoginProfileInputViewZipCodeSampleTextView = FindViewById<TextView>(Resource.Id.LoginProfileInputViewZipCodeSampleTextView);
            LoginProfileInputViewAreaInfoTextView.Text = SettingsManager.Settings.ProfileInputAddressNoticeMessage_Android;

            // The sample line is hidden when the setting is null or empty; otherwise it shows the
            // setting prefixed with "例：".
            if (string.IsNullOrEmpty(SettingsManager.Settings.ProfileInputZipCodeSample_Android))
            {
                LoginProfileInputViewZipCodeSampleTextView.Visibility = ViewStates.Gone;
            }
            else
            {
                LoginProfileInputViewGenderDescriptionTextView.Visibility = ViewStates.Visible;
                LoginProfileInputViewZipCodeSampleTextView.Text = "例：" + SettingsManager.Settings.ProfileInputZipCodeSample_Android;
            }

            // Each radio button's Checked state is bound to its own view model flag, one per
            // gender option.
            var set = this.CreateBindingSet<LoginProfileInputAndroidView, LoginProfileInputAndroidViewModel>();
            set.Bind(LoginProfileInputViewMaleRadioButton).For(btn => btn.Checked).To(vm => vm.IsManSelected);
            set.Bind(LoginProfileInputViewFemaleRadioButton).For(btn => btn.Checked).To(vm => vm.IsFemaleSelected);
            set.Bind(LoginProfileInputViewNeutralRadioButton).For(btn => btn.Checked).To(vm => vm.IsNeturalSelected);
            set.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsRequesting);
            set.Apply();

            // When the unknown-gender option is not allowed, the neutral button, the description
            // and all three background views are hidden; otherwise the description is shown with
            // the notice text from settings.
            if (!SettingsManager.Settings.ProfileInputGenderUnknownAllowed_Android)
            {
                LoginProfileInputViewNeutralRadioButton.Visibility = ViewStates.Gone;
                LoginProfileInputViewGenderDescriptionTextView.Visibility = ViewStates.Gone;

                FindViewById(Resource.Id.LoginProfileInputViewSexRadioBackViewIsFemaleSelected).Visibility = ViewStates.Gone;
                FindViewById(Resource.Id.LoginProfileInputViewSexRadioBackViewIsManSelected).Visibility = ViewStates.Gone;
                FindViewById(Resource.Id.LoginProfileInputViewSexRadioBackViewIsNeturalSelected).Visibility = ViewStates.Gone;
            }
            else
            {
                LoginProfileInputViewGenderDescriptionTextView.Visibility = ViewStates.Visible;
                LoginProfileInputViewGenderDescriptionTextView.Text = SettingsManager.Settings.ProfileInputGenderNoticeMessage;
            }

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Elevation = 0;

            TextView birthdayTextView = FindViewById<TextView>(Resource.Id.LoginProfileInputViewBirthdayTextView);
            // The limits are read once here, but BirthDayTime is read on each click, so the picker
            // opens on the current birthday value.
            var birthdayLimit = LoginProfileInputAndroidViewModel.BirthdayLimit;
            birthdayTextView.Click += (sender, e) => {
                // The tag passed here is the one UpdateDateField checks, so only this picker's
                // result updates the birthday.
                this.OpenDatePicker(
                                LoginProfileInputAndroidViewModel.BirthDayTime,
                                birthdayLimit.MaximumDate,
                                birthdayLimit.MinimumDate,
                                DatePickerView.SchedulePickerTag,
                                false
                            );
            };
            // scrollView is assigned before InitKeyboardToolBar runs.
            scrollView = FindViewById<ScrollView>(Resource.Id.LoginProfileInputViewScrollView);

            InitKeyboardToolBar();
        }

        /// <summary>
        /// Writes the same two properties as UpdateDateField; the format gives a four-digit year
        /// and two-digit month and day, each followed by 年, 月 and 日.
        /// </summary>
        public void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {

            LoginProfileInputAndroidViewModel.BirthDayTime = e.Date;
            LoginProfileInputAndroidViewModel.Birthday = e.Date.ToString("yyyy年MM月dd日");
        }

        private void UpdateDateField(EndEditingDateMessage message)
        {
            // Messages carrying any other tag are ignored, so date pickers for other fields do not
            // change the birthday.
            if (message.Tag == DatePickerView.SchedulePickerTag)
            {
                LoginProfileInputAndroidViewModel.BirthDayTime = message.Date;
                LoginProfileInputAndroidViewModel.Birthday = message.Date.ToString("yyyy年MM月dd日");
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

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Finish();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back && e.RepeatCount == 0)
            {
                Finish();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the Down action runs the keyboard check before the normal dispatch; every other
        /// action bypasses base.DispatchTouchEvent, going to the window first and then to
        /// OnTouchEvent if the window does not consume it.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            if (ev.Action == MotionEventActions.Down)
            {
                View v = CurrentFocus;
                if (isShouldHideInput(v, ev))
                {
                    InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
                    // The keyboard is hidden only when the input method service is available.
                    if (imm != null)
                    {
                        imm.HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.None);
                    }
                }
                return base.DispatchTouchEvent(ev);
            }
            else
            {
                if (Window.SuperDispatchTouchEvent(ev))
                {
                    return true;
                }
                return OnTouchEvent(ev);
            }
        }

        /// <summary>
        /// Returns true only when the focused view is an EditText and the touch lies outside its
        /// window bounds. With left 40, top 200, width 300 and height 50, a touch with x between 40
        /// and 340 and y between 200 and 250 keeps the keyboard. Comparisons are strict, so a touch
        /// exactly on an edge counts as outside.
        /// </summary>
        public Boolean isShouldHideInput(View v, MotionEvent ev)
        {
            if ((v != null) && (v is EditText))
            {
                int[] leftTop = { 0, 0 };
                v.GetLocationInWindow(leftTop);
                int left = leftTop[0]; int top = leftTop[1];
                int bottom = top + v.Height;
                int right = left + v.Width;
                // 保留点击EditText的事件
                if (ev.GetX() > left && ev.GetX() < right && ev.GetY() > top && ev.GetY() < bottom)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The subscription is removed after base.OnDestroy, using the token saved in OnCreate.
            Messenger.Unsubscribe<EndEditingDateMessage>(_datePickerMessageToken);
        }
    }
}
