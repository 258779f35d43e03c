/*
 * Shows fetus details entered on the previous screen for confirmation, then registers them with
 * the server. MvvmCross hands the navigation values to Init, and the properties expose them, with
 * GenderString and Birthday derived for display. OpenChildRegisterFinishViewCommand runs SaveData,
 * which posts a LoginFetusRequest, flags DataSyncManager dirty, forces a sync through the
 * overridden DataSync, and moves to the finish screen when that sync returns OK.
 * OpenBabyRegisterViewCommand only closes this view model. IsConnecting is true for the duration
 * of a save.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GarviDor.Core.Enums;
using GarviDor.Core.Manager;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.ViewModels.Messages;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels
{
    public class BabyRegisterAffirmContentsViewModel : BaseDataSyncViewModel
    {
        private string _name;
        private int _sex;
        private DateTime _babyExpectBirthDate;
        private string _momWeight;
        private string _momHeight;
        /// <summary>
        /// Carried for display only; SaveData does not put it in the request.
        /// </summary>
        private string _bMI;
        /// <summary>
        /// Passed on to the finish screen by MoveToRegisterFinishContentsView.
        /// </summary>
        private bool _isFromSetting;
        private MvxCommand _openBabyRegisterViewCommand;
        private MvxCommand _openChildRegisterFinishViewCommand;

        public BabyRegisterAffirmContentsViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger)
            : base(dataSyncService, scheduleService, messenger)
        {
        }

        /// <summary>
        /// MvvmCross matches these parameters by name to the anonymous object built in
        /// BabyRegisterContentsViewModel.OpenBabyRegisterAffirmViewCommand, which also supplies
        /// childIconColor. Fields are assigned directly, so no change notifications are raised.
        /// </summary>
        public void Init(string name, int sex, DateTime babyExpectBirthDate, string momWeight, string momHeight, string bMI, bool isFromSetting, int childIconColor = 0)
        {
            ChildIconColor = childIconColor;
            _name = name;
            _sex = sex;
            _babyExpectBirthDate = babyExpectBirthDate;
            _momWeight = momWeight;
            _momHeight = momHeight;
            _bMI = bMI;
            _isFromSetting = isFromSetting;
        }

        public int ChildIconColor { get; set; }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value)
                {
                    return;
                }
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        public int Sex
        {
            get { return _sex; }
            set
            {
                if (_sex == value)
                {
                    return;
                }
                _sex = value;
                RaisePropertyChanged(() => Sex);
            }
        }

        public string GenderString
        {
            get
            {
                // The registration screen uses 9 for an unknown sex. That value shows the enum's
                // description, while 0 or 1 show its display name followed by the suffix "の子".
                if (_sex == 9)
                {
                    return EnumUtil<Gender>.DisplayDescription((Gender)_sex);
                }
                return EnumUtil<Gender>.DisplayName((Gender)_sex) + "の子";
            }
        }

        public DateTime BabyExpectBirthDate
        {
            get { return _babyExpectBirthDate; }
            set
            {
                if (_babyExpectBirthDate == value)
                {
                    return;
                }
                _babyExpectBirthDate = value;
                RaisePropertyChanged(() => BabyExpectBirthDate);
            }
        }

        public string Birthday
        {
            // Recomputed on every read. Setting BabyExpectBirthDate raises no notification for
            // this property.
            get { return DateUtil.YyyyMMddJapaneseStringFromDate(BabyExpectBirthDate); }
        }

        public string MomWeight
        {
            get { return _momWeight; }
            set
            {
                if (_momWeight == value)
                {
                    return;
                }
                _momWeight = value;
                RaisePropertyChanged(() => MomWeight);
            }
        }

        public string MomHeight
        {
            get { return _momHeight; }
            set
            {
                if (_momHeight == value)
                {
                    return;
                }
                _momHeight = value;
                RaisePropertyChanged(() => MomHeight);
            }
        }

        public string BMI
        {
            get { return _bMI; }
            set
            {
                if (_bMI == value)
                {
                    return;
                }
                _bMI = value;
                RaisePropertyChanged(() => BMI);
            }
        }

        public bool IsFromSetting
        {
            get { return _isFromSetting; }
            set
            {
                if (_isFromSetting == value)
                {
                    return;
                }
                _isFromSetting = value;
                RaisePropertyChanged(() => IsFromSetting);
            }
        }

        public ICommand OpenBabyRegisterViewCommand
        {
            get
            {
                // Created once and cached, so every binding gets the same instance. Executing it
                // closes this view model without saving.
                _openBabyRegisterViewCommand = _openBabyRegisterViewCommand ?? new MvxCommand(() =>
                {
                    Close(this);
                });
                return _openBabyRegisterViewCommand;
            }
        }

        public ICommand OpenChildRegisterFinishViewCommand
        {
            get
            {
                _openChildRegisterFinishViewCommand = _openChildRegisterFinishViewCommand ?? new MvxCommand(() =>
                {
                    // SaveData reports its own outcome through dialogs and navigation, so the
                    // returned bool is not used here.
                    SaveData(true);
                });
                return _openChildRegisterFinishViewCommand;
            }
        }

        /// <summary>
        /// Returns true only when LoginFetus succeeds and the following forced sync returns OK.
        /// Passing false saves without leaving this screen.
        /// </summary>
        public async Task<bool> SaveData(bool moveToRegisterFinishContentsView = true)
        {
            bool isSuccess = false;
            IsConnecting = true;
            // Date parts are unpadded strings, so month 3 and day 7 are sent as "3" and "7".
            var request = new LoginFetusRequest
            {
                Name = _name,
                BirthYear = _babyExpectBirthDate.Year.ToString(),
                BirthMonth = _babyExpectBirthDate.Month.ToString(),
                BirthDay = _babyExpectBirthDate.Day.ToString(),
                Sex = _sex,
                MomWeight = _momWeight,
                MomHeight = _momHeight,
                ImgColor = ChildIconColor
            };
            LoginFetusResponse getBabyResult = await _dataSyncService.LoginFetus(request, AccessToken);
            if (getBabyResult.Status)
            {
                // Flags the shared DataSyncManager as holding changes before the forced sync runs.
                DataSyncManager.GetInstance().IsDirty = true;
                HttpResultEnum syncResult = await DataSync(SyncTypeEnum.ForceSync);
                isSuccess = syncResult == HttpResultEnum.OK;
                if (!isSuccess)
                {
                    // BadRequest clears IsConnecting and returns early, so only the re-login
                    // dialog appears and the registration-failure dialog below is skipped.
                    if (syncResult == HttpResultEnum.BadRequest)
                    {
                        Mvx.Resolve<IDialogUtil>().ShowCompleteDialog("確認", "データ同期に失敗しました。\n再度ログインしなおしてください。", () => { });
                        IsConnecting = false;
                        return false;
                    }
                    // Any other failure shows the HttpResultEnum name. Because isSuccess is still
                    // false, it then falls through to the registration-failure dialog as well.
                    Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "データ同期に失敗しました。\r\n" + syncResult.ToString(), () => { });
                }
                if (syncResult == HttpResultEnum.OK && moveToRegisterFinishContentsView)
                {
                    MoveToRegisterFinishContentsView();
                }
            }
            // Reached when the server rejected the registration, or when the sync failed with a
            // status other than BadRequest. The appended text is the LoginFetus response message.
            if (!getBabyResult.Status || !isSuccess)
            {
                Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "胎児登録に失敗しました。\r\n" + getBabyResult.Message, () => { });
            }
            IsConnecting = false;
            return isSuccess;
        }

        public override async Task<HttpResultEnum> DataSync(SyncTypeEnum syncType = SyncTypeEnum.ForceSync)
        {
            // Publishes DataSyncMessage after an OK or Unauthorized result so subscribers learn a
            // sync ran. Other results are only returned.
            HttpResultEnum result = await base.DataSync(syncType);
            if (result == HttpResultEnum.OK || result == HttpResultEnum.Unauthorized)
            {
                _messenger.Publish(new DataSyncMessage(this));
            }
            return result;
        }

        public void MoveToRegisterFinishContentsView()
        {
            // Only isFromSetting is forwarded; the registered data is not passed on.
            ShowViewModel<ChildRegisterFinishContentsViewModel>(new { isFromSetting = _isFromSetting });
        }
    }
}
