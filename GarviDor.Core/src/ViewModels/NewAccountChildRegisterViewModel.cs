/*
 * Collects child profiles one page at a time during account or profile setup, before anything is
 * saved. Entered children are kept in the static `_childList`. The static cursor `_initNum` marks
 * which slot the current page edits. Because both are static, every instance shares them, and so
 * do `SelectBabyOrChildViewModel` and the static helpers here. `Start` copies the slot under the
 * cursor into the form. The "register another" command writes the form into that slot and
 * advances, and `GoBack` writes it and steps back. `OpenIDViewCommand` trims later entries,
 * appends the form, then either opens backup settings or saves.
 */
namespace GarviDor.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using Acr.Settings;
    using GarviDor.Core.Enums;
    using GarviDor.Core.Http;
    using GarviDor.Core.Services;
    using GarviDor.Core.Utils;
    using GarviDor.Core.Validator;
    using GarviDor.Core.Views;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform;
    using MvvmCross.Plugins.Messenger;

    /// <summary>
    /// `_initNum` can reach -1 after `GoBack` from the first page, and `Start` reads any value of
    /// -1 or less as a request to restore slot 0. `isRegister` is true after forward navigation and
    /// false after `GoBack`, and `ChildIndexNum` reads it to decide whether to re-advance the
    /// cursor.
    /// </summary>
    public class NewAccountChildRegisterViewModel : ValidatableViewModel
    {
        // 仮登録したお子さまの一覧
        public static List<ChildRegisterTemplateData> _childList = new List<ChildRegisterTemplateData>();

        // 戻ってきた画面か
        public static bool isBackView = false;

        // 登録中のお子さまの位置
        public static int _initNum = 0;

        // 登録ボタンで遷移したか
        public static bool isRegister = true;

        // 遷移回数
        public int count = 0;

        // 仮登録の情報格納
        public ChildRegisterTemplateData _newAccountChildInfo = null;

        // どのページからのアクセスか
        private bool _isFromMebyoPage = false;

        // 子どもの名前
        private string _childName = null;

        // 子どもの性別
        private int _childGender = (int)Gender.UnSelected;

        // 女性が選ばれていいるか
        private bool _isFemaleSelected = false;

        // 男性が選ばれていいるか
        private bool _isMaleSelected = false;

        // 未選択が選ばれていいるか
        private bool _isUnKnowSelected = false;

        // 男女選択の左右ラインを非表示
        public bool _shouldShowOneLinear = false;

        // 不明の左右ラインを非表示
        public bool _shouldShowTwoLinear = false;

        // 子どもの誕生日
        private DateTime _childBirthDate;

        // 子どもの誕生日(2015年10年30年)表示用
        private string _birthday = null;

        // 子どもの誕生日　入力制限
        private LimitDateSet _childBirthDayLimit = new LimitDateSet { MaximumDate = DateTime.Today, MinimumDate = DateTime.Today.AddYears(-100) };

        // 子どものアイコンの色
        private int _childIconColor = 0;

        // 子どものアイコンの形
        private int _childIconImageStyle = 0;

        // 設定画面からか
        private bool _isFromSetting = false;

        // お子さまに続けて登録　のタイトル
        private string _childNumber = "お子さまを続けて登録";

        /// <summary>
        /// Validators registered here run per property through `ValidateProperty` in the setters,
        /// and through `Validate(true)` in the commands.
        /// </summary>
        public NewAccountChildRegisterViewModel(
            IDataSyncService dataSyncService,
            IScheduleService scheduleService,
            ILGCodeService lGCodeService,
            IMvxMessenger messenger)
            : base(dataSyncService, scheduleService, lGCodeService, messenger)
        {
            SetValidator(() => ChildName, new NameValidator());
            SetValidator(() => ChildGender, new SexValidator());
            SetValidator(() => Birthday, new BirthdayValidator());
        }

        public void Init(bool isFromMebyoPage = false)
        {
            this._isFromMebyoPage = isFromMebyoPage;
        }

        // 仮登録済みの情報があれば画面に復元する
        public override void Start()
        {
            // Example: going back from the first child page leaves `_initNum` at -1, so slot 0 is
            // restored and the cursor returns to 0.
            if (_initNum <= -1)
            {
                _initNum = 0;

                var newChild = _childList [0];
                // Name and gender are written to fields directly, so they raise no notification or
                // validation here. `Birthday` and the icon values further down go through their
                // setters.
                _childName = newChild.Name;
                _childGender = newChild.Sex;

                if (_childGender == (int)Gender.Male)
                {
                    _isMaleSelected = true;
                } else if (_childGender == (int)Gender.Female)
                {
                    _isFemaleSelected = true;
                } else if (_childGender == (int)Gender.NotSure)
                {
                    _isUnKnowSelected = true;
                }

                // A stored year of 1 marks "no birth date". An unset `DateTime` defaults to 1/1/1,
                // and the commands store its year as "1" when no date was picked.
                if (int.Parse(newChild.BirthYear) == 1)
                {
                    Birthday = null;
                } else
                {
                    _childBirthDate = new DateTime(
                        int.Parse(newChild.BirthYear),
                        int.Parse(newChild.BirthMonth),
                        int.Parse(newChild.BirthDay));

                    Birthday = _childBirthDate.ToString("yyyy年MM月dd日");
                }

                ChildIconImageStyle = newChild.Icon;
                ChildIconColor = newChild.ImgColor;
            } else if (_initNum < _childList.Count())
            {
                // When the cursor lies inside the list, the user has come back to a child already
                // entered, so the same restore runs for that slot. When the cursor is at or past
                // the end, nothing is restored and the form starts blank.
                isBackView = true;

                var newChild = _childList [_initNum];
                _childName = newChild.Name;
                _childGender = newChild.Sex;

                if (_childGender == (int)Gender.Male)
                {
                    _isMaleSelected = true;
                } else if (_childGender == (int)Gender.Female)
                {
                    _isFemaleSelected = true;
                } else if (_childGender == (int)Gender.NotSure)
                {
                    _isUnKnowSelected = true;
                }

                if (int.Parse(newChild.BirthYear) == 1)
                {
                    Birthday = null;
                } else
                {
                    _childBirthDate = new DateTime(
                        int.Parse(newChild.BirthYear),
                        int.Parse(newChild.BirthMonth),
                        int.Parse(newChild.BirthDay));

                    Birthday = _childBirthDate.ToString("yyyy年MM月dd日");
                }

                ChildIconImageStyle = newChild.Icon;
                ChildIconColor = newChild.ImgColor;
            }

            base.Start();
        }

        /// <summary>
        /// どのページからのアクセスか
        /// </summary>
        public bool IsFromMebyoPage
        {
            get { return this._isFromMebyoPage; }

            set
            {
                this._isFromMebyoPage = value;
                RaisePropertyChanged(() => IsFromMebyoPage);
            }
        }

        /// <summary>
        /// 子どもの名前
        /// </summary>
        public string ChildName
        {
            get { return _childName; }
            set
            {
                // An equal value returns early, so setting the same name again neither notifies
                // nor revalidates.
                if (_childName == value)
                    return;
                _childName = value;
                RaisePropertyChanged(() => ChildName);

                ValidateProperty(() => ChildName);
            }
        }

        /// <summary>
        /// 子どもの性別
        /// </summary>
        public int ChildGender
        {
            get { return _childGender; }
            set
            {
                if (_childGender == value)
                    return;
                _childGender = value;
                RaisePropertyChanged(() => ChildGender);

                ValidateProperty(() => ChildGender);
            }
        }

        /// <summary>
        /// 女性が選ばれたフラグ
        /// </summary>
        public bool IsFemaleSelected
        {
            get
            {
                return _isFemaleSelected; 
            } set
            {
                _isFemaleSelected = value;
                // Only assigning true clears the other two flags and sets `ChildGender`. Assigning
                // false only clears this field and raises nothing. The nested setters receive
                // false and stop there, so the calls do not recurse.
                if (_isFemaleSelected)
                {
                    IsMaleSelected = false;
                    IsUnKnowSelected = false;
                    ChildGender = (int)Gender.Female;
                    RaisePropertyChanged(() => ChildGender);
                    // All three flags are notified here because the false assignments above raise
                    // no notification themselves.
                    RaisePropertyChanged(() => IsFemaleSelected);
                    RaisePropertyChanged(() => IsMaleSelected);
                    RaisePropertyChanged(() => IsUnKnowSelected);
                }
            }
        }

        /// <summary>
        /// 男性が選ばれたフラグ
        /// </summary>
        public bool IsMaleSelected
        {
            get
            {
                return _isMaleSelected;
            } set
            {
                _isMaleSelected = value;
                if (_isMaleSelected)
                {
                    IsFemaleSelected = false;
                    IsUnKnowSelected = false;
                    ChildGender = (int)Gender.Male;
                    RaisePropertyChanged(() => ChildGender);
                    RaisePropertyChanged(() => IsMaleSelected);
                    RaisePropertyChanged(() => IsFemaleSelected);
                    RaisePropertyChanged(() => IsUnKnowSelected);
                }
            }
        }

        /// <summary>
        /// 未選択が選ばれたフラグ
        /// </summary>
        public bool IsUnKnowSelected
        {
            get
            {
                return _isUnKnowSelected;
            } set
            {
                _isUnKnowSelected = value;
                if (_isUnKnowSelected)
                {
                    IsFemaleSelected = false;
                    IsMaleSelected = false;
                    ChildGender = (int)Gender.NotSure;
                    RaisePropertyChanged(() => ChildGender);
                    RaisePropertyChanged(() => IsFemaleSelected);
                    RaisePropertyChanged(() => IsMaleSelected);
                    RaisePropertyChanged(() => IsUnKnowSelected);
                }
            }
        }

        /// <summary>
        /// 男女選択の左右ラインを非表示
        /// </summary>
        private bool ShouldShowOneLinear
        {
            get
            {
                // Derived from the flags on each read. For example, male or female selected gives
                // false, while unknown or nothing selected gives true.
                if (IsMaleSelected || IsFemaleSelected)
                {
                    _shouldShowOneLinear = false;
                } else
                {
                    _shouldShowOneLinear = true;
                }

                return _shouldShowOneLinear;
            }
            set
            {
                _shouldShowOneLinear = value;
                RaisePropertyChanged(() => ShouldShowOneLinear);
            }
        }

        /// <summary>
        /// 未選択選択の左右ラインを非表示
        /// </summary>
        private bool ShouldShowTwoLinear
        {
            get
            {
                // Female or unknown selected gives false, while male only or nothing selected
                // gives true.
                if (IsUnKnowSelected || IsFemaleSelected)
                {
                    _shouldShowTwoLinear = false;
                } else
                {
                    _shouldShowTwoLinear = true;
                }

                return _shouldShowTwoLinear;
            }
            set
            {
                _shouldShowTwoLinear = value;
                RaisePropertyChanged(() => ShouldShowTwoLinear);
            }
        }

        /// <summary>
        /// 子どもの誕生日
        /// </summary>
        public DateTime ChildBirthDate
        {
            get { return _childBirthDate; }
            set
            {
                if (_childBirthDate == value)
                    return;
                _childBirthDate = value;
                RaisePropertyChanged(() => ChildBirthDate);
            }
        }

        /// <summary>
        /// 子どもの誕生日(2015年10年30年)表示用
        /// </summary>
        public string Birthday
        {
            get { return _birthday; }
            set
            {
                if (_birthday == value)
                    return;
                _birthday = value;
                RaisePropertyChanged(() => Birthday);

                ValidateProperty(() => Birthday);
            }
        }

        /// <summary>
        /// 子どもの誕生日　入力制限
        /// </summary>
        public LimitDateSet ChildBirthdayLimit
        {
            get { return _childBirthDayLimit; }
        }

        /// <summary>
        /// 色選択
        /// </summary>
        public int ChildIconColor
        {
            get { return _childIconColor; }
            set
            {
                if (_childIconColor == value)
                    return;
                _childIconColor = value;
                RaisePropertyChanged(() => ChildIconColor);
            }
        }

        /// <summary>
        /// 子どものアイコンの形
        /// </summary>
        public int ChildIconImageStyle
        {
            get { return _childIconImageStyle; }
            set
            {
                if (_childIconImageStyle == value)
                    return;
                _childIconImageStyle = value;
                RaisePropertyChanged(() => ChildIconImageStyle);
            }
        }

        /// <summary>
        /// 設定画面からか
        /// </summary>
        public bool IsFromSetting
        {
            get { return _isFromSetting; }

            set
            {
                if (_isFromSetting == value)
                    return;
                _isFromSetting = value;
                RaisePropertyChanged(() => IsFromSetting);
            }

        }

        /// <summary>
        /// お子さまに続けて登録　のタイトル
        /// </summary>
        public string ChildNumber
        {
            get
            {
                return _childNumber; 
            } set
            {
                _childNumber = "お子さまを続けて登録";
                RaisePropertyChanged(() => ChildNumber);
            }
        }

        #region Private Methods

        /// <summary>
        /// 入力情報をアップデートして、
        /// もう一回お子さま登録
        /// </summary>
        private ICommand _openOtherChildRegisterCommand;
        public ICommand OpenOtherChildRegisterCommand
        {
            get
            {
                _openOtherChildRegisterCommand = _openOtherChildRegisterCommand ?? new MvxCommand(() =>
                    {
                        // Invalid input stops here, and the constructor's validators report the
                        // errors.
                        if (!Validate(true))
                        {
                            return;
                        }

                        // With no date picked, the default `DateTime` is stored as year "1", month
                        // "1", day "1", which is the marker that `Start` checks.
                        _newAccountChildInfo = new ChildRegisterTemplateData
                        {
                            Name = _childName,
                            Sex = _childGender,
                            BirthYear = _childBirthDate.Year.ToString(),
                            BirthMonth = _childBirthDate.Month.ToString(),
                            BirthDay = _childBirthDate.Day.ToString(),
                            Icon = ChildIconImageStyle,
                            ImgColor = ChildIconColor
                        };

                        // Overwrites when editing an existing slot and appends when the cursor is
                        // at the end. Example: with 2 entries and the cursor at 2, the form
                        // becomes entry 3 and the cursor becomes 3.
                        if (_initNum < _childList.Count())
                        {
                            _childList [_initNum] = _newAccountChildInfo;
                        } else
                        {
                            _childList.Add(_newAccountChildInfo);
                        }

                        _initNum++;
                        // Marks forward navigation, so `ChildIndexNum` leaves the cursor unchanged
                        // when the next child page opens.
                        isRegister = true;

                        // If a baby is already registered, the next page is another child form.
                        // Otherwise the selection screen offers a choice between baby and child.
                        if (NewAccountBabyRegisterViewModel._hasRegistered)
                        {
                            ShowViewModel<NewAccountChildRegisterViewModel>(
                                new { isFromMebyoPage = _isFromMebyoPage });
                        } else
                        {
                            ShowViewModel<SelectBabyOrChildViewModel>(
                                new { title = "お子さまの登録", isFromMebyoPage = _isFromMebyoPage });
                        }
                    });
                return _openOtherChildRegisterCommand;
            }
        }

        public static void RemoveTemporaryData(bool isChildView = false) 
        {
            // Removes every entry after index `num`. Example: with 4 entries and cursor 1, entries
            // 0 and 1 remain. With `isChildView`, `num` is one lower because the caller then
            // appends its current form. When `num` is below -1 on an empty list the loop starts at
            // -1, and the `i >= 0` check skips that index.
            int num = _initNum;
            if (isChildView) num--;
            for (int i = _childList.Count - 1; i > num; i--) 
            {
                if (i >= 0) 
                {
                    _childList.RemoveAt(i);
                }   
            }
        }

        private ICommand _openIDViewCommand;
        public ICommand OpenIDViewCommand
        {
            get
            {
                _openIDViewCommand = _openIDViewCommand ?? new MvxCommand(async () =>
                    {
                        if (!Validate(true))
                        {
                            return;
                        }
                        // Trims the list so that the appended form becomes the entry at the
                        // cursor. Example: cursor 1 with 3 entries keeps only entry 0, and this
                        // child is then appended as index 1.
                        RemoveTemporaryData(true);

                        _newAccountChildInfo = new ChildRegisterTemplateData
                        {
                            Name = _childName,
                            Sex = _childGender,
                            BirthYear = _childBirthDate.Year.ToString(),
                            BirthMonth = _childBirthDate.Month.ToString(),
                            BirthDay = _childBirthDate.Day.ToString(),
                            Icon = ChildIconImageStyle,
                            ImgColor = ChildIconColor
                        };

                        _childList.Add(_newAccountChildInfo);

                        // When no baby was registered, the static pending baby info is cleared
                        // before moving on.
                        if (!NewAccountBabyRegisterViewModel._hasRegistered)
                        {
                            NewAccountBabyRegisterViewModel._newAccountBabyInfo = null;
                        }

                        // A new-account flow not opened from the Mebyo page hands the data to the
                        // backup-settings screen. Every other path saves here through the base
                        // class's `SaveDataAsync`.
                        if (Settings.Local.Get("IsFromNewAccountKey", false) && !_isFromMebyoPage)
                        {
                            ShowViewModel<LoginNewAccountViewModel>(
                                new { title = "バックアップ設定" });
                        } else
                        {
                            // ベビー情報の追加,通知のリスケジュールを行う
                            IsConnecting = true;

                            // A false result from `SaveDataAsync` shows a failure dialog. The
                            // entries stay in the static list either way.
                            if (!await SaveDataAsync())
                            {
                                // ダイアログ表示
                                Mvx.Resolve<IDialogUtil>().ShowConfirmDialog( "", 
                                    "登録に失敗しました。\r\n", () =>
                                {
                                    // 　OK押下
                                });
                            }
                        }
                    });
                return _openIDViewCommand;
            }
        }

        #endregion

        public void GoBack()
        {
            // Stores the form into the current slot without validating it, so returning later
            // restores whatever was typed.
            _newAccountChildInfo = new ChildRegisterTemplateData
            {
                Name = _childName,
                Sex = _childGender,
                BirthYear = _childBirthDate.Year.ToString(),
                BirthMonth = _childBirthDate.Month.ToString(),
                BirthDay = _childBirthDate.Day.ToString(),
                Icon = ChildIconImageStyle,
                ImgColor = ChildIconColor
            };

            // A negative cursor skips the write and only moves further back.
            if (_initNum >= 0)
            {
                if (_initNum < _childList.Count())
                {
                    _childList [_initNum] = _newAccountChildInfo;
                } else
                {
                    _childList.Add(_newAccountChildInfo);
                }

            }

            isRegister = false;
            // Example: going back from cursor 0 writes slot 0 and leaves -1, which the next
            // `Start` maps back to slot 0.
            _initNum -= 1;
        }

        public static void ChildIndexNum()
        {
            // Re-advances the cursor when the last child move was `GoBack`. Example: `GoBack` at
            // cursor 2 leaves 1, and this restores 2 while 2 is below the list count. It does not
            // reset `isRegister`, so repeated calls keep stepping forward while the cursor stays
            // below the count.
            if (isRegister == false && _initNum < _childList.Count())
            {
                _initNum += 1;
            }
        }
    }
}
