/*
 * Backs the screen that registers an expected baby during new-account setup. The name, sex and
 * expected birth date are kept as a draft in a static BabyRegisterTemplateData, so a later
 * instance can restore them in Start, and the static _hasRegistered flag decides whether that
 * restore happens. Both commands validate first, store the draft and set the flag. One command
 * opens the child registration screen; the other opens the login screen or saves through the base
 * class. GoBack stores the draft without validation and clears the flag. Selecting one radio
 * property clears the other two and sets Sex.
 */
using System;
using System.Windows.Input;
using Acr.Settings;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.Validator;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Core.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;

namespace GarviDor.Core.ViewModels
{
    public class NewAccountBabyRegisterViewModel : ValidatableViewModel
    {
        #region メンバ変数
        /// <summary>
        /// Static, so the draft outlives this instance and every instance shares it; Start reads
        /// it, and the two commands and GoBack overwrite it.
        /// </summary>
        public static BabyRegisterTemplateData _newAccountBabyInfo;
        /// <summary>
        /// The fetus icon colour the view picked (FetusIconColorType); kept with the draft.
        /// </summary>
        public int ChildIconColor { get; set; }
        /// <summary>
        /// Static flag that is true after a command has stored the draft and moved on, which stops
        /// Start from restoring it; GoBack resets it to false.
        /// </summary>
        public static bool _hasRegistered = false;
        private bool _isFromMebyoPage = false;
        /// <summary>
        /// Default label shown before any draft exists; Start replaces it from the draft.
        /// </summary>
        private string _name = "おなかの赤ちゃん";
        private bool _isFemaleSelected = false;
        private bool _isMaleSelected = false;
        /// <summary>
        /// Unknown is preselected, which matches _sex 9, the code the unknown option sets.
        /// </summary>
        private bool _isUnKnowSelected = true;
        /// <summary>
        /// Codes set by the radio properties: 0 male, 1 female, 9 unknown, the same three values
        /// SexValidator accepts.
        /// </summary>
        private int _sex = 9;
        /// <summary>
        /// Stays at default(DateTime), year 1, when no date is picked; the draft then stores
        /// BirthYear "1", which Start treats as no date.
        /// </summary>
        private DateTime _babyExpectBirthDate;
        private string _birthday = "";
        /// <summary>
        /// Computed once when the view model is built, from today through one year from today.
        /// </summary>
        private LimitDateSet _babyDayLimit = new LimitDateSet
        {
            MinimumDate = DateTime.Today,
            MaximumDate = DateTime.Today.AddYears(1)
        };

        private bool _isFromSetting = false;
        private string _childNumber = "お子さまを続けて登録";
        private MvxCommand _openChildRegisetrViewCommand;
        private MvxCommand _openIDViewCommand;
        #endregion メンバ変数

        #region コンストラクタ
        public NewAccountBabyRegisterViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, ILGCodeService lGCodeService, IMvxMessenger messenger) : base(dataSyncService, scheduleService, lGCodeService, messenger)
        {
            // The Name and Birthday setters call ValidateProperty against these validators, and
            // the commands call Validate(true) before storing anything.
            SetValidator(() => Name, new NameValidator());
            SetValidator(() => Birthday, new BabyBirthdayValidator());

        }

        /// <summary>
        /// Receives isFromMebyoPage as a navigation parameter; OpenChildRegisetrViewCommand passes
        /// it on under the same name.
        /// </summary>
        public void Init(bool isFromMebyoPage = false)
        {
            _isFromMebyoPage = isFromMebyoPage;

        }
        #endregion コンストラクタ

        /// <summary>
        /// Restores the draft only when one exists and no command has moved on since it was stored.
        /// Name and sex are written straight to fields, so no change notice or validation fires for
        /// them; Birthday goes through its setter and is validated.
        /// </summary>
        public override void Start()
        {

            if (!_hasRegistered && _newAccountBabyInfo != null)
            {
                _name = _newAccountBabyInfo.Name;
                _sex = _newAccountBabyInfo.Sex;
                ChildIconColor = _newAccountBabyInfo.ImgColor ?? 0;
                // BirthYear "1" clears Birthday instead of showing year 1. Any other draft is
                // parsed back into a DateTime and formatted as yyyy年MM月dd日.
                if (int.Parse(_newAccountBabyInfo.BirthYear) == 1)
                {
                    Birthday = null;
                }
                else
                {
                    _babyExpectBirthDate = new DateTime(int.Parse(_newAccountBabyInfo.BirthYear), int.Parse(_newAccountBabyInfo.BirthMonth), int.Parse(_newAccountBabyInfo.BirthDay));
                    Birthday = _babyExpectBirthDate.ToString("yyyy年MM月dd日");
                }
            }

            base.Start();

        }

        #region プロパティ

        public bool IsFromMebyoPage
        {
            get
            {
                return _isFromMebyoPage;
            }
            set
            {
                _isFromMebyoPage = value;
                RaisePropertyChanged(() => IsFromMebyoPage);
            }
        }

        public String Name
        {
            get { return _name; }
            set
            {
                // An equal value returns early, so no change notice or validation runs.
                if (_name == value)
                {
                    return;
                }
                _name = value;
                this.RaisePropertyChanged(() => Name);
                ValidateProperty(() => Name);

            }
        }

        public bool IsFemaleSelected
        {
            get
            {
                return _isFemaleSelected;
            }
            set
            {
                //Radio Button Controller
                //同じbinding onのRadio Buttonのセットをする
                _isFemaleSelected = value;
                // Only a true assignment has side effects; false just stores the field. Clearing
                // the other two goes through their setters, whose false branch does nothing more,
                // so the setters do not recurse.
                if (_isFemaleSelected)
                {
                    this.IsMaleSelected = false;
                    this.IsUnKnowSelected = false;
                    this.Sex = 1;
                    RaisePropertyChanged(() => Sex);
                    RaisePropertyChanged(() => IsFemaleSelected);
                    RaisePropertyChanged(() => IsMaleSelected);
                    RaisePropertyChanged(() => IsUnKnowSelected);
                }
            }
        }
        public bool IsMaleSelected
        {
            get
            {
                return _isMaleSelected;
            }
            set
            {
                //Radio Button Controller
                //同じbinding onのRadio Buttonのセットをする
                _isMaleSelected = value;
                // Same pattern as IsFemaleSelected, with Sex 0.
                if (_isMaleSelected)
                {
                    this.IsFemaleSelected = false;
                    this.IsUnKnowSelected = false;
                    this.Sex = 0;
                    RaisePropertyChanged(() => Sex);
                    RaisePropertyChanged(() => IsFemaleSelected);
                    RaisePropertyChanged(() => IsMaleSelected);
                    RaisePropertyChanged(() => IsUnKnowSelected);
                }
            }
        }
        public bool IsUnKnowSelected
        {
            get
            {
                return _isUnKnowSelected;
            }
            set
            {
                //Radio Button Controller
                //同じbinding onのRadio Buttonのセットをする
                _isUnKnowSelected = value;
                // Same pattern as IsFemaleSelected, with Sex 9.
                if (_isUnKnowSelected)
                {
                    this.IsFemaleSelected = false;
                    this.IsMaleSelected = false;
                    this.Sex = 9;
                    RaisePropertyChanged(() => Sex);
                    RaisePropertyChanged(() => IsFemaleSelected);
                    RaisePropertyChanged(() => IsMaleSelected);
                    RaisePropertyChanged(() => IsUnKnowSelected);
                }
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
                ValidateProperty(() => Sex);
            }
        }

        public DateTime BabyExpectBirthDate
        {
            get
            {
                return _babyExpectBirthDate;
            }
            // Does not update Birthday. The commands and GoBack build the draft from this date,
            // not from the Birthday string, so the view has to set both.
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
            get { return _birthday; }
            set
            {
                if (_birthday == value)
                {
                    return;
                }
                _birthday = value;
                this.RaisePropertyChanged(() => Birthday);
                ValidateProperty(() => Birthday);
            }
        }


        public LimitDateSet BabydayLimit
        {
            get { return _babyDayLimit; }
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

        public String ChildNumber
        {
            get { return _childNumber; }
            set
            {
                // Whatever is assigned, the field holds the fixed label before the change notice,
                // so the property always reads that label.
                _childNumber = value;

                _childNumber = "お子さまを続けて登録";
                 
                RaisePropertyChanged(() => ChildNumber);
            }
        }


        public ICommand OpenChildRegisetrViewCommand
        {
            get
            {
                // Built on first access and reused afterwards, so bindings always see the same
                // command instance.
                _openChildRegisetrViewCommand = _openChildRegisetrViewCommand ?? new MvxCommand(() =>
                {
                    // A validation failure leaves the draft and _hasRegistered unchanged.
                    if (!Validate(true))
                    {
                        return;
                    }
                    NewAccountChildRegisterViewModel.ChildIndexNum();
                    _newAccountBabyInfo = new BabyRegisterTemplateData
                    {
                        Name = _name,
                        Sex = _sex,
                        BirthYear = _babyExpectBirthDate.Year.ToString(),
                        BirthMonth = _babyExpectBirthDate.Month.ToString(),
                        BirthDay = _babyExpectBirthDate.Day.ToString(),
                        ImgColor = ChildIconColor
                    };
                    // Set before navigating, so Start on a later instance does not overwrite its
                    // fields with this draft.
                    _hasRegistered = true;
                    // isFromMebyoPage, the property name in the anonymous object, is the parameter
                    // name the next view model receives.
                    ShowViewModel<NewAccountChildRegisterViewModel>(new {isFromMebyoPage = _isFromMebyoPage});
                }); 
                return _openChildRegisetrViewCommand;
            }
            //バリデーションチェック実装
        }

        public ICommand OpenIDViewCommand
        {
            get
            {
                // The async lambda is started by the command and not awaited by it; the code after
                // await runs once SaveDataAsync completes.
                _openIDViewCommand = _openIDViewCommand ?? new MvxCommand(async () =>
                {
                    if (!Validate(true))
                    {
                        return;
                    }
                    //store the value of baby info
                    _newAccountBabyInfo = new BabyRegisterTemplateData
                    {
                        Name = _name,
                        Sex = _sex,
                        BirthYear = _babyExpectBirthDate.Year.ToString(),
                        BirthMonth = _babyExpectBirthDate.Month.ToString(),
                        BirthDay = _babyExpectBirthDate.Day.ToString(),
                        ImgColor = ChildIconColor
                    };
                    _hasRegistered = true;
                    // delete related child info in local database (only deleted when select the same fetus for back button)
                    NewAccountChildRegisterViewModel.RemoveTemporaryData();
                    //if from setting page
                    if (Settings.Local.Get("IsFromNewAccountKey", false) && !_isFromMebyoPage)
                    {

                        ShowViewModel<LoginNewAccountViewModel>(new { title = "バックアップ設定" });

                    }
                    else //previous option
                    {
                        // IsConnecting is raised before awaiting SaveDataAsync, which reports
                        // success as a bool; only false shows the failure dialog.
                        IsConnecting = true;
                        if (!await SaveDataAsync())
                        {
                            Mvx.Resolve<IDialogUtil>()
                                .ShowConfirmDialog("",
                                    "登録に失敗しました。\r\n",
                                    () => { });
                        }
                    }

                });
                return _openIDViewCommand;
            }
            //バリデーションチェック実装
        }

        #endregion プロパティ

        #region メソッド
        /// <summary>
        /// Stores the current entries as the draft without validating them and clears
        /// _hasRegistered, so the next Start restores them.
        /// </summary>
        public void GoBack()
        {
            _newAccountBabyInfo = new BabyRegisterTemplateData
            {
                Name = _name,
                Sex = _sex,
                BirthYear = _babyExpectBirthDate.Year.ToString(),
                BirthMonth = _babyExpectBirthDate.Month.ToString(),
                BirthDay = _babyExpectBirthDate.Day.ToString(),
                ImgColor = ChildIconColor
            };

            _hasRegistered = false;
            // Runs only while the other view model's isRegister is set: it decrements that view
            // model's static _initNum once and clears the flag, so repeated GoBack calls decrement
            // at most once until the flag is set again.
            if (NewAccountChildRegisterViewModel.isRegister)  
            {
                NewAccountChildRegisterViewModel._initNum -= 1;
                NewAccountChildRegisterViewModel.isRegister = false;
            }
        }

        #endregion メソッド
    }

}
