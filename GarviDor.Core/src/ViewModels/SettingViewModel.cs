/*
 * Backs the push-notification settings screen: a master switch, per-category switches,
 * reminder-timing switches and a daily push time, each raising change notifications for binding.
 * Setting the master PushSwitch copies its value into the four category switches.
 * ReRegistAllNotification rebuilds reminders from the schedule service for the given settings. It
 * clears local notifications, registers the list it read, then cancels and re-registers remote
 * notifications. CancelAllNotification only clears both kinds.
 */
using GarviDor.Core.Enums;
using GarviDor.Core.Extentions;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.Views;
using GarviDor.ViewModels.Common;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;

namespace GarviDor.Core.ViewModels
{
    public class SettingViewModel : BaseViewModel
    {
        private IScheduleService _scheduleService;

        /// <summary>
        /// Defaults to 8:00 on the day the instance is created.
        /// </summary>
        private DateTime _pushTime = DateTime.Today.AddHours(8);
        private Boolean _pushSwitch = true;
        private Boolean _infantExaminationPushSwitch = true;
        private Boolean _pregnancyExaminationPushSwitch = true;
        private Boolean _vaccinePushSwitch = true;
        private Boolean _eventPushSwitch = true;
        /// <summary>
        /// Timing defaults: same day and three days before are on; the day before, a week before
        /// and a month before are off.
        /// </summary>
        private Boolean _currentDaySwitch = true;
        private Boolean _yestodaySwitch = false;
        private Boolean _threeDaysBeforeSwitch = true;
        private Boolean _weekBeforeSwitch = false;
        private Boolean _monthBeforeSwitch = false;

        private MvxCommand _backCommand;

        public SettingViewModel(IScheduleService scheduleService)
        {
            this._scheduleService = scheduleService;
        }

        public void Init()
        {
        }

        public DateTime PushTime
        {
            get
            {
                return this._pushTime;
            }
            set
            {
                this._pushTime = value;
                this.RaisePropertyChanged(() => this.PushTime);
            }
        }

        public Boolean PushSwitch
        {
            get
            {
                return this._pushSwitch;
            }
            set
            {
                // Writes the four category fields directly and then notifies for each of them, so
                // one toggle updates every category switch. The category setters never change
                // PushSwitch, so the master can stay on while all categories are off.
                this._pushSwitch = value;
                this._infantExaminationPushSwitch = value;
                this._pregnancyExaminationPushSwitch = value;
                this._vaccinePushSwitch = value;
                this._eventPushSwitch = value;
                this.RaisePropertyChanged(() => this.PushSwitch);
                this.RaisePropertyChanged(() => this.InfantExaminationPushSwitch);
                this.RaisePropertyChanged(() => this.PregnancyExaminationPushSwitch);
                this.RaisePropertyChanged(() => this.VaccinePushSwitch);
                this.RaisePropertyChanged(() => this.EventPushSwitch);
            }
        }

        public Boolean InfantExaminationPushSwitch
        {
            get
            {
                return this._infantExaminationPushSwitch;
            }
            set
            {
                this._infantExaminationPushSwitch = value;
                this.RaisePropertyChanged(() => this.InfantExaminationPushSwitch);
            }
        }

        public Boolean PregnancyExaminationPushSwitch
        {
            get
            {
                return this._pregnancyExaminationPushSwitch;
            }
            set
            {
                this._pregnancyExaminationPushSwitch = value;
                this.RaisePropertyChanged(() => this.PregnancyExaminationPushSwitch);
            }
        }

        public Boolean PregnancyExaminationPushSwitchVisiable
        {
            get
            {
                //SettingsManagerから設定を取得
                return Utils.SettingsManager.Settings.PregnancyDiagnosisEnabled;
            }
        }


        public Boolean VaccinePushSwitch
        {
            get
            {
                return this._vaccinePushSwitch;
            }
            set
            {
                this._vaccinePushSwitch = value;
                this.RaisePropertyChanged(() => this.VaccinePushSwitch);
            }
        }

        public Boolean EventPushSwitch
        {
            get
            {
                return this._eventPushSwitch;
            }
            set
            {
                this._eventPushSwitch = value;
                this.RaisePropertyChanged(() => this.EventPushSwitch);
            }
        }

        public Boolean CurrentDaySwitch
        {
            get
            {
                return this._currentDaySwitch;
            }
            set
            {
                this._currentDaySwitch = value;
                this.RaisePropertyChanged(() => this.CurrentDaySwitch);
            }
        }

        public Boolean YestodaySwitch
        {
            get
            {
                return this._yestodaySwitch;
            }
            set
            {
                this._yestodaySwitch = value;
                this.RaisePropertyChanged(() => this.YestodaySwitch);
            }
        }

        public Boolean ThreeDaysBeforeSwitch
        {
            get
            {
                return this._threeDaysBeforeSwitch;
            }
            set
            {
                this._threeDaysBeforeSwitch = value;
                this.RaisePropertyChanged(() => this.ThreeDaysBeforeSwitch);
            }
        }

        public Boolean WeekBeforeSwitch
        {
            get
            {
                return this._weekBeforeSwitch;
            }
            set
            {
                this._weekBeforeSwitch = value;
                this.RaisePropertyChanged(() => this.WeekBeforeSwitch);
            }
        }

        public Boolean MonthBeforeSwitch
        {
            get
            {
                return this._monthBeforeSwitch;
            }
            set
            {
                this._monthBeforeSwitch = value;
                this.RaisePropertyChanged(() => this.MonthBeforeSwitch);
            }
        }

        public System.Windows.Input.ICommand BackCommand
        {
            get
            {
                this._backCommand = _backCommand ??
                        new MvxCommand(() =>
                        {
                            // Closes this view model itself.
                            this.Close(this);
                        });
                return this._backCommand;
            }
        }

        /// <summary>
        /// 全てのローカル通知を再登録する。
        /// </summary>
        public void ReRegistAllNotification(PushSettingParam pushSettingParam)
        {

            // 通知サービスを取得
            INotificationUtil notificationUtil = Mvx.Resolve<INotificationUtil>();


            // 予定表通知の選択
            ReadResult<List<LocalNotificationParam>> readResult =
                    TryReadDB(
                        () => _scheduleService.GetNotificationParamList(pushSettingParam));

            // 全ての通知を削除
            notificationUtil.CancelAllLocalNotification();

            // 通知を全て登録
            if (readResult.Success)
            {
                // The list is read before the cancel above and registered only afterwards. When
                // the read fails, null is passed instead.
                _notificationUtil.RegistAllLocalNotification(readResult.Value);
            }
            else
            {
                _notificationUtil.RegistAllLocalNotification(null);
            }

            // 全てのリモート通知を削除
            notificationUtil.CancelRemoteNotification();
            
            // リモート通知を再登録
            notificationUtil.RegisterRemoteNotification();
        }

        public void CancelAllNotification()
        {
            // Cancels both local and remote notifications without registering anything again.
            INotificationUtil notificationUtil = Mvx.Resolve<INotificationUtil>();
            notificationUtil.CancelAllLocalNotification();
            notificationUtil.CancelRemoteNotification();
        }
    }
}
