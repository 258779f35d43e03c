/*
 * Collects a fetus's name, sex and expected birth date plus the mother's weight and height, then
 * passes them to BabyRegisterAffirmContentsViewModel for confirmation. Validators are attached in
 * the constructor and run from the property setters through ValidateProperty. Three mutually
 * exclusive selection flags drive Sex, and the weight and height setters recompute BMI through
 * CountBMI. The confirm command runs Validate(true) before navigating, while the other command
 * just closes the view model.
 */
using System;
using System.Windows.Input;
using GarviDor.Core.Services;
using GarviDor.Core.Validator;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels
{
    public class BabyRegisterContentsViewModel : ValidatableViewModel
    {
        private string _name;
        private bool _isFemaleSelected;
        private bool _isUnKnowSelected;
        private int _sex;
        private DateTime _babyExpectBirthDate;
        private string _birthday;
        private string _momWeight;
        private string _momHeight;
        private string _bMI;
        private bool _isFromSetting;
        private MvxCommand _openLoginProfileFinishViewCommand;
        private MvxCommand _openBabyRegisterAffirmViewCommand;
        /// <summary>
        /// The icon colour (FetusIconColorType value) the screen's colour radios set.
        /// </summary>
        public int ChildIconColor { get; set; }
        /// <summary>
        /// Male starts selected, which matches the default _sex of 0.
        /// </summary>
        private bool _isMaleSelected = true;
        /// <summary>
        /// Date picker bounds run from today to one year ahead. They are fixed when the view model
        /// is created and do not move if the screen stays open past midnight.
        /// </summary>
        private LimitDateSet _babyDayLimit = new LimitDateSet
        {
            MinimumDate = DateTime.Today,
            MaximumDate = DateTime.Today.AddYears(1)
        };

        public BabyRegisterContentsViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, ILGCodeService lGCodeService, IMvxMessenger messenger)
            : base(dataSyncService, scheduleService, lGCodeService, messenger)
        {
            // Registers the rule each setter's ValidateProperty call checks. BabyExpectBirthDate
            // and BMI have no validator.
            this.SetValidator(() => Name, new NameValidator());
            this.SetValidator(() => Sex, new SexValidator());
            this.SetValidator(() => Birthday, new BabyBirthdayValidator());
            this.SetValidator(() => MomWeight, new AdultWeightValidator());
            this.SetValidator(() => MomHeight, new AdultHeightValidator());
        }

        public void Init(bool isFromSetting)
        {
            _isFromSetting = isFromSetting;
        }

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
                this.ValidateProperty(() => Name);
            }
        }

        public bool IsFemaleSelected
        {
            get { return _isFemaleSelected; }
            set
            {
                // Setting a flag to false only stores it, because the cascade runs only for true.
                // That is why this setter can clear the other two flags without recursing back
                // into it.
                _isFemaleSelected = value;
                if (_isFemaleSelected)
                {
                    IsMaleSelected = false;
                    IsUnKnowSelected = false;
                    // Sex values used by the three flags are 1 for female, 0 for male and 9 for
                    // unknown.
                    Sex = 1;
                    RaisePropertyChanged(() => Sex);
                    // All three flags are notified here, because the cleared flags' setters raise
                    // nothing when set to false.
                    RaisePropertyChanged(() => IsFemaleSelected);
                    RaisePropertyChanged(() => IsMaleSelected);
                    RaisePropertyChanged(() => IsUnKnowSelected);
                }
            }
        }

        public bool IsMaleSelected
        {
            get { return _isMaleSelected; }
            set
            {
                _isMaleSelected = value;
                if (_isMaleSelected)
                {
                    IsFemaleSelected = false;
                    IsUnKnowSelected = false;
                    Sex = 0;
                    RaisePropertyChanged(() => Sex);
                    RaisePropertyChanged(() => IsFemaleSelected);
                    RaisePropertyChanged(() => IsMaleSelected);
                    RaisePropertyChanged(() => IsUnKnowSelected);
                }
            }
        }

        public bool IsUnKnowSelected
        {
            get { return _isUnKnowSelected; }
            set
            {
                _isUnKnowSelected = value;
                if (_isUnKnowSelected)
                {
                    IsFemaleSelected = false;
                    IsMaleSelected = false;
                    Sex = 9;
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
                // Validation runs only on an actual change, so re-selecting the current option
                // does not revalidate.
                this.ValidateProperty(() => Sex);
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

        /// <summary>
        /// Birthday is the validated text form of the date. BabyExpectBirthDate is kept separately,
        /// and it is the value the confirm command passes on.
        /// </summary>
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
                RaisePropertyChanged(() => Birthday);
                this.ValidateProperty(() => Birthday);
            }
        }

        public LimitDateSet BabydayLimit
        {
            get { return _babyDayLimit; }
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
                this.ValidateProperty(() => MomWeight);
                // BMI needs both inputs. A blank height clears it, and a weight that CountBMI
                // cannot parse yields an empty string as well.
                if (!string.IsNullOrWhiteSpace(MomHeight))
                {
                    BMI = CountBMI(MomWeight, MomHeight);
                    return;
                }
                BMI = string.Empty;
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
                this.ValidateProperty(() => MomHeight);
                // The blank check is on the new height, and a blank height clears BMI. A missing
                // weight is handled by CountBMI failing to parse it.
                if (!string.IsNullOrWhiteSpace(MomHeight))
                {
                    BMI = CountBMI(MomWeight, MomHeight);
                    return;
                }
                BMI = string.Empty;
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

        public ICommand OpenLoginProfileFinishViewCommand
        {
            get
            {
                // Cached once. Executing it closes this view model without saving or navigating
                // forward.
                _openLoginProfileFinishViewCommand = _openLoginProfileFinishViewCommand ?? new MvxCommand(() =>
                {
                    Close(this);
                });
                return _openLoginProfileFinishViewCommand;
            }
        }

        public ICommand OpenBabyRegisterAffirmViewCommand
        {
            get
            {
                _openBabyRegisterAffirmViewCommand = _openBabyRegisterAffirmViewCommand ?? new MvxCommand(() =>
                {
                    if (!Validate(true))
                    {
                        return;
                    }
                    // These names must match BabyRegisterAffirmContentsViewModel.Init's
                    // parameters, since MvvmCross binds navigation values by name. The Birthday
                    // text is not sent.
                    ShowViewModel<BabyRegisterAffirmContentsViewModel>(new
                    {
                        name = _name,
                        sex = _sex,
                        babyExpectBirthDate = _babyExpectBirthDate,
                        momWeight = _momWeight,
                        momHeight = _momHeight,
                        bMI = _bMI,
                        isFromSetting = _isFromSetting,
                        childIconColor = ChildIconColor
                    });
                });
                return _openBabyRegisterAffirmViewCommand;
            }
        }

        /// <summary>
        /// Computes BMI from a weight and a height in centimetres, truncated rather than rounded to
        /// one decimal. For example, 60 and 165 give 600000 / 27225 = 22.03…, floored to 22.0 and
        /// returned as "22", while 55 and 160 give 21.48…, returned as "21.4". Parsing and
        /// formatting use the current culture. A height of 0 produces an infinite value instead of
        /// an empty string.
        /// </summary>
        public static string CountBMI(string weight, string height)
        {
            double weightValue, heightValue;
            if (double.TryParse(weight, out weightValue) && double.TryParse(height, out heightValue))
            {
                double bmi = weightValue * 10000d / (heightValue * heightValue);
                bmi = Math.Floor(bmi * 10d) / 10d;
                return bmi.ToString();
            }
            return "";
        }
    }
}
