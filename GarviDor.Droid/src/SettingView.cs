/*
 * Push-notification settings screen backed by SettingViewModel, with shared preferences as the
 * persisted copy. The master switch and four category switches are bound to the view model, and
 * each change is also written to preferences and sent as an analytics event. The five timing
 * checkboxes are not bound, so their click handlers flip them and write both preferences and view
 * model by hand. OnResume reloads every control from preferences and subscribes to the time-picker
 * result message. OnPause rebuilds the whole notification schedule from the view model, or cancels
 * every notification when the stored master switch is off.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Content.PM;
using Android.Views;
using MvvmCross.Plugin.Messenger;
using GarviDor.Core.Views;
using GarviDor.Core.ViewModels;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Droid.Utils;
using GarviDor.Core.Utils;
using GarviDor.Droid.Views.Extensions;
using GarviDor.Droid.Views;
using MvvmCross;
using MvvmCross.Binding.BindingContext;

namespace GarviDor.Droid
{
    [Activity(Label = "プッシュ通知", Name = "garvidor.droid.views.SettingView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SettingView : MvxActionBarActivity
    {
        /// <summary>
        /// Holds the subscription made in OnResume so OnDestroy can release it.
        /// </summary>
        private MvxSubscriptionToken _timePickerMessageToken;

        private IMvxMessenger _messenger;
        /// <summary>
        /// Resolved on first use and cached.
        /// </summary>
        protected IMvxMessenger Messenger => _messenger ?? (_messenger = Mvx.Resolve<IMvxMessenger>());

        /// <summary>
        /// Handlers below assume the activity's ViewModel is a SettingViewModel.
        /// </summary>
        public SettingViewModel SettingViewModel => ViewModel as SettingViewModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView (Resource.Layout.SettingView);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Elevation = 0;//無影化

            //通知時間設定
            var pushTime = FindViewById<TextView>(Resource.Id.PushTime);
            pushTime.Click += (sender, e) =>
            {
                // Opens the picker at the current push time of day; the chosen value comes back as
                // an EndEditingDateTimeMessange handled by UpdateDateTimeField.
                this.OpenTimePicker(SettingViewModel.PushTime.TimeOfDay, "");
            };

            //通知SWITCH
            var nsw = FindViewById<SwitchCompat>(Resource.Id.notificationSwitch);
            var InfantExaminationPushSwitch = FindViewById<SwitchCompat>(Resource.Id.childNotificationSwitch);
            var PregnancyExaminationPushSwitch = FindViewById<SwitchCompat>(Resource.Id.pregnancyNotificationSwitch);
            var VaccinePushSwitch = FindViewById<SwitchCompat>(Resource.Id.vaccineNotificationSwitch);
            var EventPushSwitch = FindViewById<SwitchCompat>(Resource.Id.EventNotificationSwitch);

            var bindingSet = this.CreateBindingSet<SettingView, SettingViewModel>();
            bindingSet.Bind(nsw).To(vm => vm.PushSwitch);
            bindingSet.Bind(InfantExaminationPushSwitch).To(vm => vm.InfantExaminationPushSwitch);
            // Each category switch is enabled only while the master PushSwitch is on; turning the
            // master off greys them out but keeps their own checked state.
            bindingSet.Bind(InfantExaminationPushSwitch).For(b => b.Enabled).To(vm => vm.PushSwitch);
            bindingSet.Bind(PregnancyExaminationPushSwitch).To(vm => vm.PregnancyExaminationPushSwitch);
            bindingSet.Bind(PregnancyExaminationPushSwitch).For(b => b.Enabled).To(vm => vm.PushSwitch);
            bindingSet.Bind(VaccinePushSwitch).To(vm => vm.VaccinePushSwitch);
            bindingSet.Bind(VaccinePushSwitch).For(b => b.Enabled).To(vm => vm.PushSwitch);
            bindingSet.Bind(EventPushSwitch).To(vm => vm.EventPushSwitch);
            bindingSet.Bind(EventPushSwitch).For(b => b.Enabled).To(vm => vm.PushSwitch);
            // Apply pushes the current view model values into the switches before any
            // CheckedChange handler is attached, so that first sync writes nothing to preferences.
            bindingSet.Apply();

            // Checked once at creation; the hidden switch keeps its binding and handler.
            if (!SettingViewModel.PregnancyExaminationPushSwitchVisiable)
            {
                PregnancyExaminationPushSwitch.Visibility = ViewStates.Gone;
            }

            // CheckedChange also fires when Checked is set in code, such as by the binding or in
            // OnResume, so those changes also write the preference and send an event whenever the
            // value actually changes.
            nsw.CheckedChange += (sender, e) =>
            {
                // This stored master status is what OnPause reads to choose between re-registering
                // and cancelling notifications.
                SharedPreferenceManager.SetPushStatus(this, nsw.Checked);

                // The event is sent after the preference is written, and its label differs only in
                // the on or off wording.
                if (nsw.Checked)
                {
                    GAManager.SendEvent(Title, "フリック", "通知を許可", null);
                }
                else
                {
                    GAManager.SendEvent(Title, "フリック", "通知を非許可", null);
                }
            };

            // Same pattern per category: persist the new state, then log on or off.
            InfantExaminationPushSwitch.CheckedChange += (sender, e) =>
            {
                SharedPreferenceManager.SetInfantExaminationPushStatus(this, InfantExaminationPushSwitch.Checked);

                if (InfantExaminationPushSwitch.Checked)
                {
                    GAManager.SendEvent(Title, "フリック", "乳幼児健診on", null);
                }
                else
                {
                    GAManager.SendEvent(Title, "フリック", "乳幼児健診off", null);
                }
            };

            PregnancyExaminationPushSwitch.CheckedChange += (sender, e) =>
            {
                SharedPreferenceManager.SetPregnancyExaminationPushStatus(this, PregnancyExaminationPushSwitch.Checked);

                if (PregnancyExaminationPushSwitch.Checked)
                {
                    GAManager.SendEvent(Title, "フリック", "妊婦健診on", null);
                }
                else
                {
                    GAManager.SendEvent(Title, "フリック", "妊婦健診off", null);
                }
            };

            VaccinePushSwitch.CheckedChange += (sender, e) =>
            {
                SharedPreferenceManager.SetVaccinePushStatus(this, VaccinePushSwitch.Checked);

                if (VaccinePushSwitch.Checked)
                {
                    GAManager.SendEvent(Title, "フリック", "予防接種on", null);
                }
                else
                {
                    GAManager.SendEvent(Title, "フリック", "予防接種off", null);
                }
            };

            EventPushSwitch.CheckedChange += (sender, e) =>
            {
                SharedPreferenceManager.SetEventPushStatus(this, EventPushSwitch.Checked);

                if (EventPushSwitch.Checked)
                {
                    GAManager.SendEvent(Title, "フリック", "イベントon", null);
                }
                else
                {
                    GAManager.SendEvent(Title, "フリック", "イベントoff", null);
                }
            };


            //当日
            var tcb = FindViewById<CheckedTextView>(Resource.Id.TodayNotificationCheckBox);
            // CheckedTextView does not toggle itself on click, so the handler flips Checked before
            // saving it.
            tcb.Click += (sender, e) =>
            {
                tcb.Checked = !tcb.Checked;

                SharedPreferenceManager.SetCurrentDayPush(this, tcb.Checked);
                // The view model copy matters because OnPause builds PushSettingParam from the
                // view model, not from preferences.
                SettingViewModel.CurrentDaySwitch = tcb.Checked;
                if (tcb.Checked)
                {
                    GAManager.SendEvent(Title, "タップ", "当日on", null);
                }
                else
                {
                    GAManager.SendEvent(Title, "タップ", "当日off", null);
                }
            };

            //前日
            var ycb = FindViewById<CheckedTextView>(Resource.Id.YesterdayNotificationCheckBox);
            // The remaining timing boxes follow the same flip, save to preferences and view model,
            // then log pattern.
            ycb.Click += (sender, e) =>
            {
                ycb.Checked = !ycb.Checked;

                SharedPreferenceManager.SetYestodayPush(this, ycb.Checked);
                SettingViewModel.YestodaySwitch = ycb.Checked;
                if (ycb.Checked)
                {
                    GAManager.SendEvent(Title, "タップ", "前日on", null);
                }
                else
                {
                    GAManager.SendEvent(Title, "タップ", "前日off", null);
                }
            };

            //三日前
            var tdcb = FindViewById<CheckedTextView>(Resource.Id.ThreeDaysBeforeNotificationCheckBox);
            tdcb.Click += (sender, e) =>
            {
                tdcb.Checked = !tdcb.Checked;

                SharedPreferenceManager.SetThreeDaysBeforePush(this, tdcb.Checked);
                SettingViewModel.ThreeDaysBeforeSwitch = tdcb.Checked;
                if (tdcb.Checked)
                {
                    GAManager.SendEvent(Title, "タップ", "三日前on", null);
                }
                else
                {
                    GAManager.SendEvent(Title, "タップ", "三日前off", null);
                }
            };

            //一週間前
            var awcb = FindViewById<CheckedTextView>(Resource.Id.AWeekBeforeNotificationCheckBox);
            awcb.Click += (sender, e) =>
            {
                awcb.Checked = !awcb.Checked;

                SharedPreferenceManager.SetWeekBeforePush(this, awcb.Checked);
                SettingViewModel.WeekBeforeSwitch = awcb.Checked;
                if (awcb.Checked)
                {
                    GAManager.SendEvent(Title,  "タップ", "一週間前on", null);
                }
                else
                {
                    GAManager.SendEvent(Title,  "タップ", "一週間前off", null);
                }
            };

            //一ヶ月前
            var amcb = FindViewById<CheckedTextView>(Resource.Id.AMonthBeforeNotificationCheckBox);
            amcb.Click += (sender, e) =>
            {
                amcb.Checked = !amcb.Checked;

                SharedPreferenceManager.SetMonthBeforePush(this, amcb.Checked);
                SettingViewModel.MonthBeforeSwitch = amcb.Checked;
                if (amcb.Checked)
                {
                    GAManager.SendEvent(Title, "タップ", "一ヶ月前on", null);
                }
                else
                {
                    GAManager.SendEvent(Title, "タップ", "一ヶ月前off", null);
                }
            };

            // Try Load Setting
            SettingViewModel.PushSwitch = SharedPreferenceManager.GetPushStatus(this);
            // These assignments run after the handlers are attached, so bound switches pushed to a
            // new value fire their handlers, which write back the same stored value; the checkbox
            // views are not touched here and are set in OnResume.
            SettingViewModel.InfantExaminationPushSwitch = SharedPreferenceManager.GetInfantExaminationPushStatus(this);
            SettingViewModel.PregnancyExaminationPushSwitch = SharedPreferenceManager.GetPregnancyExaminationPushStatus(this);
            SettingViewModel.VaccinePushSwitch = SharedPreferenceManager.GetVaccinePushStatus(this);
            SettingViewModel.EventPushSwitch = SharedPreferenceManager.GetEventPushStatus(this);
            SettingViewModel.CurrentDaySwitch = SharedPreferenceManager.GetCurrentDayPush(this);
            SettingViewModel.YestodaySwitch = SharedPreferenceManager.GetYestodayPush(this);
            SettingViewModel.ThreeDaysBeforeSwitch = SharedPreferenceManager.GetThreeDaysBeforePush(this);
            SettingViewModel.WeekBeforeSwitch = SharedPreferenceManager.GetWeekBeforePush(this);
            SettingViewModel.MonthBeforeSwitch = SharedPreferenceManager.GetMonthBeforePush(this);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Each resume subscribes again and stores the new token; OnPause leaves the
            // subscription in place.
            _timePickerMessageToken = Messenger.SubscribeOnMainThread<EndEditingDateTimeMessange>(UpdateDateTimeField);

            // Push time is stored as a yyyyMMddHHmm string and parsed back into the view model on
            // every resume.
            SettingViewModel.PushTime = DateUtil.DateFromYyyyMMddHHmmString(SharedPreferenceManager.GetPushTime(this));
            var nsw = FindViewById<SwitchCompat>(Resource.Id.notificationSwitch);
            // Controls are reset from preferences on every resume, so any change stored elsewhere
            // while the screen was hidden shows up.
            nsw.Checked = SharedPreferenceManager.GetPushStatus(this);

            var InfantExaminationPushSwitch = FindViewById<SwitchCompat>(Resource.Id.childNotificationSwitch);
            InfantExaminationPushSwitch.Checked = SharedPreferenceManager.GetInfantExaminationPushStatus(this);

            var PregnancyExaminationPushSwitch = FindViewById<SwitchCompat>(Resource.Id.pregnancyNotificationSwitch);
            PregnancyExaminationPushSwitch.Checked = SharedPreferenceManager.GetPregnancyExaminationPushStatus(this);

            var VaccinePushSwitch = FindViewById<SwitchCompat>(Resource.Id.vaccineNotificationSwitch);
            VaccinePushSwitch.Checked = SharedPreferenceManager.GetVaccinePushStatus(this);

            var EventPushSwitch = FindViewById<SwitchCompat>(Resource.Id.EventNotificationSwitch);
            EventPushSwitch.Checked = SharedPreferenceManager.GetEventPushStatus(this);

            //詳細通知設定
            var tcb = FindViewById<CheckedTextView>(Resource.Id.TodayNotificationCheckBox);
            // Unbound checkboxes get their visible state only here; the matching view model fields
            // were loaded in OnCreate.
            tcb.Checked = SharedPreferenceManager.GetCurrentDayPush(this);

            var ycb = FindViewById<CheckedTextView>(Resource.Id.YesterdayNotificationCheckBox);
            ycb.Checked = SharedPreferenceManager.GetYestodayPush(this);

            var tdcb = FindViewById<CheckedTextView>(Resource.Id.ThreeDaysBeforeNotificationCheckBox);
            tdcb.Checked = SharedPreferenceManager.GetThreeDaysBeforePush(this);

            var awcb = FindViewById<CheckedTextView>(Resource.Id.AWeekBeforeNotificationCheckBox);
            awcb.Checked = SharedPreferenceManager.GetWeekBeforePush(this);

            var amcb = FindViewById<CheckedTextView>(Resource.Id.AMonthBeforeNotificationCheckBox);
            amcb.Checked = SharedPreferenceManager.GetMonthBeforePush(this);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Reports the screen as started; OnStop reports it as finished.
            GAManager.SendStartScreen(this);

        }
        protected override void OnStop()
        {
            base.OnStop();
            GAManager.SendFinishScreen(this);
        }
        protected override void OnPause()
        {
            base.OnPause();

            // The decision uses the stored master status rather than the view model's PushSwitch.
            if (SharedPreferenceManager.GetPushStatus(this))
            {
                // PushTime is formatted back into the same yyyyMMddHHmm form used in preferences;
                // all other fields are copied straight from the view model.
                var setting = new PushSettingParam()
                {
                    PushTime = string.Format("{0:yyyyMMddHHmm}", SettingViewModel.PushTime),
                    CurrentDaySwitch = SettingViewModel.CurrentDaySwitch,
                    YestodaySwitch = SettingViewModel.YestodaySwitch,
                    ThreeDaysBeforeSwitch = SettingViewModel.ThreeDaysBeforeSwitch,
                    WeekBeforeSwitch = SettingViewModel.WeekBeforeSwitch,
                    MonthBeforeSwitch = SettingViewModel.MonthBeforeSwitch,
                    InfantExaminationSwitch = SettingViewModel.InfantExaminationPushSwitch,
                    PregnancyExaminationSwitch = SettingViewModel.PregnancyExaminationPushSwitch,
                    VaccineSwitch = SettingViewModel.VaccinePushSwitch,
                    EventSwitch = SettingViewModel.EventPushSwitch
                };

                // Runs on every pause, so leaving the screen or backgrounding it applies the
                // current settings.
                SettingViewModel.ReRegistAllNotification(setting);
            }
            else
            {
                // With the master switch off nothing is rescheduled; every registered notification
                // is cancelled instead.
                SettingViewModel.CancelAllNotification();
            }
        }
    
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Ends the time-picker subscription when the activity goes away.
            Messenger.Unsubscribe<EndEditingDateTimeMessange>(_timePickerMessageToken);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // Finishing runs OnPause, which applies the settings before the screen closes.
                Finish();
                return true;
            }
            else if (item.ItemId == Resource.Id.MainMenu)
            {
                ShowMenuView();
                return true;
            }
            // Items other than Home and MainMenu go to the base handler.
            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.MainMenu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        private void UpdateDateTimeField(EndEditingDateTimeMessange messanger)
        {
            // SubscribeOnMainThread delivers this on the UI thread; the time is saved in
            // yyyyMMddHHmm form and copied to the view model, where OnPause picks it up.
            SharedPreferenceManager.SetPushTime(this, DateUtil.YyyyMMddHHmmStringFromDate(messanger.Date));
            SettingViewModel.PushTime = messanger.Date;
        }
    }
}
