/*
 * Shows the new-account profile form. Gender choices and the request indicator are bound to the
 * view model, and birthday picks are fed back into it. OnCreate subscribes to date-picker results
 * on the main thread, fills notice texts and hints from SettingsManager, shows or hides the third
 * gender option by a settings flag, and applies the bindings; OnDestroy drops the subscription.
 * Back and Home both finish the activity, and a touch down can hide the soft keyboard.
 */
using System;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using MvvmCross.Platforms.Android.Views;
using GarviDor.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using Android.Graphics;
using MvvmCross;
using MvvmCross.Platforms.Android;
using Android.Views;
using Android.Widget;
using Android.App;
using static Android.App.DatePickerDialog;
using Android.Text;
using GarviDor.Core.Utils;
using MvvmCross.Binding.Bindings.Target;
using GarviDor.Core.ViewModels.Messages;
using MvvmCross.Plugin.Messenger;
using GarviDor.Core.Enums;
using Java.Interop;
using Acr.Settings;
using System.Text;
using Android.Content;
using Android.Views.InputMethods;
using GarviDor.Droid.Views.Extensions;

namespace GarviDor.Droid.Views
{
    /// <summary>
    /// SingleTask keeps one instance in its task. StateVisible opens the keyboard on entry, and
    /// AdjustResize shrinks the window above it.
    /// </summary>
    [Activity(Label = "プロフィール登録"
             , WindowSoftInputMode = SoftInput.StateVisible | SoftInput.AdjustResize
             , ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait
             , LaunchMode = Android.Content.PM.LaunchMode.SingleTask
             , Name = "garvidor.droid.views.NewAccountLoginProfileView")]
    public class NewAccountLoginProfileView : MvxActionBarWithKeyBoradToolBarActivity
    {
        /// <summary>
        /// Holding the token keeps the messenger subscription alive and lets OnDestroy remove it.
        /// </summary>
        MvxSubscriptionToken _datePickerMessageToken;
        protected CustomProgressDialog ProgressDialog;

        public NewAccountLoginProfileViewModel NewAccountLoginProfileViewModel => ViewModel as NewAccountLoginProfileViewModel;

        private EditText _loginProfileInputViewPostcodeEditText;

        private IMvxMessenger _messenger;
        /// <summary>
        /// Resolved from the container on first use and cached for later calls, including the one
        /// in OnDestroy.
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
            SetContentView(Resource.Layout.NewAccountLoginProfileView);

            // Date-picker results arrive as EndEditingDateMessage. Handling them on the main
            // thread lets UpdateDateField set bound properties that update views.
            _datePickerMessageToken = Messenger.SubscribeOnMainThread<EndEditingDateMessage>(UpdateDateField);

			// Its visibility is driven by the IsRequesting binding set up below.
			ProgressDialog = new CustomProgressDialog(this, "", true, false);

            RadioButton manRadioButton = FindViewById<RadioButton>(Resource.Id.LoginProfileInputViewMaleRadioButton);
            RadioButton womanRadioButton = FindViewById<RadioButton>(Resource.Id.LoginProfileInputViewFemaleRadioButton);
            RadioButton neutralRadioButton = FindViewById<RadioButton>(Resource.Id.LoginProfileInputViewNeutralRadioButton);
            TextView genderLabel = FindViewById<TextView>(Resource.Id.LoginProfileInputViewGenderDescriptionTextView);
            TextView areainfoLabel = FindViewById<TextView>(Resource.Id.LoginProfileInputViewAreaInfoTextView);
            var genderLinear = FindViewById<View>(Resource.Id.GenderLinear);
            areainfoLabel.Text = SettingsManager.Settings.ProfileInputAddressNoticeMessage_Android;


            // These resource strings hold HTML markup; FromHtml turns them into styled text, which
            // is shown as spannable.
            string s1 = this.GetString(Resource.String.PersonalInfo);
            Java.Lang.ICharSequence sequence = Html.FromHtml(s1);
            TextView firstTextView = FindViewById<TextView>(Resource.Id.PersonalInfoTextView);
            firstTextView.SetText(sequence, TextView.BufferType.Spannable);
            string s2 = this.GetString(Resource.String.Rregulation);
            Java.Lang.ICharSequence sequence2 = Html.FromHtml(s2);
            TextView secondTextView = FindViewById<TextView>(Resource.Id.RregulationTextView);
            secondTextView.SetText(sequence2, TextView.BufferType.Spannable);

            _loginProfileInputViewPostcodeEditText = FindViewById<EditText>(Resource.Id.LoginProfileInputViewPostcodeEditText);
            _loginProfileInputViewPostcodeEditText.Hint = SettingsManager.Settings.ProfileInputZipCodeHint_Android;
            // The hint comes from settings before the view model fills in its default postcode, so
            // the hint shows only while the field is empty.
            NewAccountLoginProfileViewModel.SetDefaultZipCode();

            // Each radio button's Checked follows a view-model flag. The dialog's Visible follows
            // IsRequesting, so the dialog appears while a request runs.
            var bindingSet = this.CreateBindingSet<NewAccountLoginProfileView, NewAccountLoginProfileViewModel>();
            bindingSet.Bind(manRadioButton).For(btn => btn.Checked)
                                           .To(vm => vm.IsManSelected);
            bindingSet.Bind(womanRadioButton).For(btn => btn.Checked)
                                             .To(vm => vm.IsFemaleSelected);
            bindingSet.Bind(neutralRadioButton).For(btn => btn.Checked)
                                             .To(vm => vm.IsNeturalSelected);
            bindingSet.Bind(ProgressDialog).For(x => x.Visible).To(vm => vm.IsRequesting);
            bindingSet.Apply();
            // Without the flag, the neutral button and its label and row are removed. With it, the
            // male button switches to the three-button background and the gender notice is shown.
            if (!SettingsManager.Settings.ProfileInputGenderUnknownAllowed_Android)
			{
				neutralRadioButton.Visibility = ViewStates.Gone;
				genderLabel.Visibility = ViewStates.Gone;
                genderLinear.Visibility = ViewStates.Gone;
			}
			else
			{
				manRadioButton.SetBackgroundResource(Resource.Drawable.GenderBoyButtonBackground_ThreeButton);
				genderLabel.Visibility = ViewStates.Visible;
				genderLabel.Text = SettingsManager.Settings.ProfileInputGenderNoticeMessage;
			}

            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.Elevation = 0f;

            var birthdayView = FindViewById<TextView>(Resource.Id.LoginProfileInputViewBirthdayTextView);
            // The limits are read once, so they stay fixed for this activity. The start date is
            // read anew on each tap.
            var birthdayLimit = NewAccountLoginProfileViewModel.BirthdayLimit;
            birthdayView.Click += (sender, e) =>
            {
                // Maximum is passed before minimum. The tag is the one UpdateDateField accepts, so
                // the chosen date comes back through the subscribed message.
                DatePickerExtension.OpenDatePicker(
                    this,
                    NewAccountLoginProfileViewModel.BirthDayTime,
                    birthdayLimit.MaximumDate,
                    birthdayLimit.MinimumDate,
                    DatePickerView.SchedulePickerTag, false);
            };

			scrollView = FindViewById<ScrollView>(Resource.Id.LoginProfileInputViewScrollView);
			InitKeyboardToolBar();

            //NewAccountLoginProfileで表示しているかどうか、ゲストに戻るボタンの後で
            Settings.Local.Set < bool>("IsShowUserGenreKey", true);

        }

        /// <summary>
        /// Stores the date and its display text in the same format as UpdateDateField; for example,
        /// 5 March 2001 becomes 2001年03月05日.
        /// </summary>
        public void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            NewAccountLoginProfileViewModel.BirthDayTime = e.Date;
            NewAccountLoginProfileViewModel.Birthday = e.Date.ToString("yyyy年MM月dd日");
        }
        private void UpdateDateField(EndEditingDateMessage message)
        {
            // Messages with any other tag are ignored and leave the birthday fields unchanged.
            switch(message.Tag){
                case DatePickerView.SchedulePickerTag:
                    NewAccountLoginProfileViewModel.BirthDayTime = message.Date;
                    NewAccountLoginProfileViewModel.Birthday = message.Date.ToString("yyyy年MM月dd日");
                    break;
                default:
                    break;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        #region Common event
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // Home closes the form directly; other items go to the base.
                    Finish();
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            switch (keyCode)
            {
                case Keycode.Back:
                    {
                        // Only the first press finishes the activity. Repeats break out and return
                        // false.
                        if (e.RepeatCount == 0)
                        {
                            Finish();
                            return true;
                        }
                        break;
                    }
            }
            return false;
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // On a touch down, the keyboard is hidden through the focused view's window token when
            // CommonFunction.IsShouldHideInput approves. The event then goes on to the base as
            // usual.
            if (ev.Action == MotionEventActions.Down)
            {
                View v = CurrentFocus;
                if (CommonFunction.IsShouldHideInput(v, ev))
                {
                    InputMethodManager imm = ((InputMethodManager)GetSystemService(Context.InputMethodService));
                    if (imm != null)
                    {
                        imm.HideSoftInputFromWindow(v.WindowToken, 0);
                    }
                }
                return base.DispatchTouchEvent(ev);
            }
            // Other actions skip the base override: the window gets the event first, and
            // OnTouchEvent runs only if the window did not consume it.
            if (Window.SuperDispatchTouchEvent(ev))
            {
                return true;
            }
            return OnTouchEvent(ev);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribing on destroy stops date messages from reaching this finished instance.
            Messenger.Unsubscribe<EndEditingDateMessage>(_datePickerMessageToken);
        }
        #endregion
    }
}
