/*
 * Shows a child's entered details for confirmation and registers the child with the server. Init
 * receives the navigation values, including blood type and Rh as strings, and maps them to the
 * BloodType and RhType values used both for display and in the request. SaveData builds a
 * LoginChildRequest and forces a sync through the overridden DataSync, which publishes
 * DataSyncMessage. On success it navigates to ChildRegisterFinishContentsViewModel, while the back
 * command only closes this view model. IsConnecting is set for the duration of the save.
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
    public class ChildRegisterAffirmContentsViewModel : BaseDataSyncViewModel
    {
        private string _childName;
        private int _childGender;
        private string _childBloodType;
        private string _childRh;
        private BloodType _bloodType;
        private RhType _rh;
        private bool _isFromSetting;
        private int _childIconColor;
        /// <summary>
        /// Sent as the request's Icon.
        /// </summary>
        private int _childIconImageStyle;
        private MvxCommand _openChildRegisterViewCommand;
        private MvxCommand _openChildRegisterFinishViewCommand;
        /// <summary>
        /// Today's date at midnight until Init replaces it.
        /// </summary>
        private DateTime _childBirthDate = DateTime.Now.Date;

        public ChildRegisterAffirmContentsViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger)
            : base(dataSyncService, scheduleService, messenger)
        {
        }

        /// <summary>
        /// Fields are assigned directly, so no change notifications fire. The string-to-enum
        /// mapping happens only here, so later changes to ChildBloodType or ChildRh do not update
        /// BloodType or Rh.
        /// </summary>
        public void Init(string childName, int childGender, DateTime childBirthDate, string childBloodType, string childRh, bool isFromSetting, int childIconColor, int childIconImageStyle)
        {
            _childName = childName;
            _childGender = childGender;
            _childBirthDate = childBirthDate;
            _childBloodType = childBloodType;
            _childRh = childRh;
            _isFromSetting = isFromSetting;
            // Matching is exact and case-sensitive. Null or two spaces map to kara, "A", "B", "O"
            // and "AB" map to their members, and anything else, such as "a" or a single space,
            // maps to UnKnown.
            if (_childBloodType != null)
            {
                if (_childBloodType.Equals("  "))
                {
                    _bloodType = BloodType.kara;
                }
                else if (_childBloodType.Equals("A"))
                {
                    _bloodType = BloodType.A;
                }
                else if (_childBloodType.Equals("B"))
                {
                    _bloodType = BloodType.B;
                }
                else if (_childBloodType.Equals("O"))
                {
                    _bloodType = BloodType.O;
                }
                else if (_childBloodType.Equals("AB"))
                {
                    _bloodType = BloodType.AB;
                }
                else
                {
                    _bloodType = BloodType.UnKnown;
                }
            }
            else
            {
                _bloodType = BloodType.kara;
            }
            // Rh follows the same scheme: null or two spaces give kara, "+" gives positive, "-"
            // gives negative, and any other text gives Unknown.
            if (_childRh != null)
            {
                if (_childRh.Equals("  "))
                {
                    _rh = RhType.kara;
                }
                else if (_childRh.Equals("+"))
                {
                    _rh = RhType.positive;
                }
                else if (_childRh.Equals("-"))
                {
                    _rh = RhType.negative;
                }
                else
                {
                    _rh = RhType.Unknown;
                }
            }
            else
            {
                _rh = RhType.kara;
            }
            _childIconColor = childIconColor;
            _childIconImageStyle = childIconImageStyle;
        }

        public string ChildName
        {
            get { return _childName; }
            set
            {
                if (_childName == value)
                {
                    return;
                }
                _childName = value;
                RaisePropertyChanged(() => ChildName);
            }
        }

        public int ChildGender
        {
            get { return _childGender; }
            set
            {
                if (_childGender == value)
                {
                    return;
                }
                _childGender = value;
                RaisePropertyChanged(() => ChildGender);
            }
        }

        /// <summary>
        /// Only 0 maps to Male; every other value, including 9, yields Female.
        /// </summary>
        public Gender GenderS
        {
            get
            {
                if (_childGender == 0)
                {
                    return Gender.Male;
                }
                return Gender.Female;
            }
        }

        public string GenderString
        {
            get
            {
                // A display name of one character or fewer, including an empty one, gets the
                // suffix "の子". Longer names are shown unchanged.
                string name = EnumUtil<Gender>.DisplayName((Gender)ChildGender);
                if (name.Length <= 1)
                {
                    return name + "の子";
                }
                return name;
            }
        }

        public string ChildBloodType
        {
            get { return _childBloodType; }
            set
            {
                if (_childBloodType == value)
                {
                    return;
                }
                _childBloodType = value;
                RaisePropertyChanged(() => ChildBloodType);
            }
        }

        public string BloodTypeString
        {
            get
            {
                // The suffix "型" is added unless the value is UnKnown or has the underlying value
                // 0. Those two are shown by display name alone.
                if (_bloodType != BloodType.UnKnown && _bloodType != 0)
                {
                    return EnumUtil<BloodType>.DisplayName(_bloodType) + "型";
                }
                return EnumUtil<BloodType>.DisplayName(_bloodType);
            }
        }

        public string ChildRh
        {
            get { return _childRh; }
            set
            {
                if (_childRh == value)
                {
                    return;
                }
                _childRh = value;
                RaisePropertyChanged(() => ChildRh);
            }
        }

        public string RhString
        {
            get { return EnumUtil<RhType>.DisplayName(_rh); }
        }

        public DateTime ChildBirthDate
        {
            get { return _childBirthDate; }
            set
            {
                if (_childBirthDate == value)
                {
                    return;
                }
                _childBirthDate = value;
                RaisePropertyChanged(() => ChildBirthDate);
            }
        }

        public string Birthday
        {
            // Recomputed on every read. Setting ChildBirthDate raises no notification for this
            // property.
            get { return DateUtil.YyyyMMddJapaneseStringFromDate(ChildBirthDate); }
        }

        public BloodType BloodType
        {
            get { return _bloodType; }
            set
            {
                if (_bloodType == value)
                {
                    return;
                }
                _bloodType = value;
                RaisePropertyChanged(() => BloodType);
            }
        }

        public RhType Rh
        {
            get { return _rh; }
            set
            {
                if (_rh == value)
                {
                    return;
                }
                _rh = value;
                RaisePropertyChanged(() => Rh);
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

        public int ChildIconColor
        {
            get { return _childIconColor; }
            set
            {
                if (_childIconColor == value)
                {
                    return;
                }
                _childIconColor = value;
                RaisePropertyChanged(() => ChildIconColor);
                // ChildIconColorName derives from this value, so it is notified too.
                RaisePropertyChanged(() => ChildIconColorName);
            }
        }

        public string ChildIconColorName
        {
            // The int received through navigation is cast to ChildIconColorType to look up its
            // display name.
            get { return EnumUtil<ChildIconColorType>.DisplayName((ChildIconColorType)ChildIconColor); }
        }

        public int ChildIconImageStyle
        {
            get { return _childIconImageStyle; }
            set
            {
                if (_childIconImageStyle == value)
                {
                    return;
                }
                _childIconImageStyle = value;
                RaisePropertyChanged(() => ChildIconImageStyle);
            }
        }

        public ICommand OpenChildRegisterViewCommand
        {
            get
            {
                // Cached once. Executing it closes this view model without saving.
                _openChildRegisterViewCommand = _openChildRegisterViewCommand ?? new MvxCommand(() =>
                {
                    Close(this);
                });
                return _openChildRegisterViewCommand;
            }
        }

        public ICommand OpenChildRegisterFinishViewCommand
        {
            get
            {
                _openChildRegisterFinishViewCommand = _openChildRegisterFinishViewCommand ?? new MvxCommand(() =>
                {
                    // SaveData shows its own dialogs and navigates by itself, so the returned bool
                    // is not used here.
                    SaveData(true);
                });
                return _openChildRegisterFinishViewCommand;
            }
        }

        /// <summary>
        /// Returns true only when LoginChild succeeds and the forced sync returns OK. Passing false
        /// saves without leaving this screen.
        /// </summary>
        public async Task<bool> SaveData(bool moveToRegisterFinishContentsView = true)
        {
            bool isSuccess = false;
            IsConnecting = true;
            // BloodType and Rh are sent as the mapped enums' integer values, not the original
            // strings. Date parts are unpadded, so month 3 is sent as "3".
            var request = new LoginChildRequest
            {
                Name = _childName,
                Sex = _childGender,
                BirthYear = _childBirthDate.Year.ToString(),
                BirthMonth = _childBirthDate.Month.ToString(),
                BirthDay = _childBirthDate.Day.ToString(),
                BloodType = (int)_bloodType,
                Rh = (int)_rh,
                Icon = ChildIconImageStyle,
                ImgColor = ChildIconColor
            };
            LoginChildResponse getChildResult = await _dataSyncService.LoginChild(request, AccessToken);
            if (getChildResult.Status)
            {
                // Flags the shared DataSyncManager as holding changes before the forced sync runs.
                DataSyncManager.GetInstance().IsDirty = true;
                HttpResultEnum syncResult = await DataSync(SyncTypeEnum.ForceSync);
                isSuccess = syncResult == HttpResultEnum.OK;
                if (!isSuccess)
                {
                    // BadRequest clears IsConnecting and returns early, so only the re-login
                    // dialog is shown.
                    if (syncResult == HttpResultEnum.BadRequest)
                    {
                        Mvx.Resolve<IDialogUtil>().ShowCompleteDialog("確認", "データ同期に失敗しました。\n再度ログインしなおしてください。", () => { });
                        IsConnecting = false;
                        return false;
                    }
                    // Other failures show the result's enum name. Because isSuccess stays false,
                    // they then fall through to the registration-failure dialog.
                    Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "データ同期に失敗しました。\r\n" + syncResult.ToString(), () => { });
                }
                if (syncResult == HttpResultEnum.OK && moveToRegisterFinishContentsView)
                {
                    MoveToRegisterFinishContentsView();
                }
            }
            // Covers both a rejected LoginChild call and a failed sync. The appended text is the
            // LoginChild response message.
            if (!getChildResult.Status || !isSuccess)
            {
                Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "子どもの登録に失敗しました。\r\n" + getChildResult.Message, () => { });
            }
            IsConnecting = false;
            return isSuccess;
        }

        public override async Task<HttpResultEnum> DataSync(SyncTypeEnum syncType = SyncTypeEnum.ForceSync)
        {
            // OK and Unauthorized both publish DataSyncMessage so subscribers learn a sync ran.
            // Other results are returned without a message.
            HttpResultEnum result = await base.DataSync(syncType);
            if (result == HttpResultEnum.OK || result == HttpResultEnum.Unauthorized)
            {
                _messenger.Publish(new DataSyncMessage(this));
            }
            return result;
        }

        public void MoveToRegisterFinishContentsView()
        {
            // Only isFromSetting is forwarded to the finish screen.
            ShowViewModel<ChildRegisterFinishContentsViewModel>(new { isFromSetting = _isFromSetting });
        }
    }
}
