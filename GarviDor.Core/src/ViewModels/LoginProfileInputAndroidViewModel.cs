/*
 * Collects a new user's profile on Android, validates each field as it changes, and routes to the
 * next step. Setting ZipCode to seven characters starts an asynchronous address search that fills
 * LGCode and Address from the server. Answers for a zip that changed meanwhile are discarded, and
 * any other length clears those fields. The three gender flags act as one radio group that feeds
 * LoginGender. The submit command validates, refreshes the locally stored genre list for the
 * LGCode, then opens the web profile form, the genre selection or the confirmation screen. The
 * values given to Init travel along with the profile.
 */
using MvvmCross.Core.ViewModels;
using GarviDor.Core.Http;
using GarviDor.Core.Enums;
using GarviDor.Core.Services;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using GarviDor.Core.Utils;
using GarviDor.Core.Validator;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarviDor.Core.Models.Entity;
using System.Linq;

namespace GarviDor.Core.ViewModels
{
    public class LoginProfileInputAndroidViewModel : ValidatableViewModel
    {
        /// <summary>
        /// Kept here as well as passed to the base constructor, because the submit command and the
        /// address search call it directly.
        /// </summary>
        protected IDataSyncService _dataSyncService;
        protected ILGCodeService _lGCodeService;
        /// <summary>
        /// Result of the last zip search, possibly filtered to the default code; null after a
        /// failed search or after a zip that is not seven characters long.
        /// </summary>
        public List<LivingPlaceResponseData> LivingPlaceList;

        public LoginProfileInputAndroidViewModel(
            IDataSyncService dataSyncService,
            IScheduleService scheduleService,
            ILGCodeService lGCodeService,
            IMvxMessenger messenger)
            : base(dataSyncService, scheduleService, lGCodeService, messenger)
        {
            // バリデータを生成、セットする
            SetValidator(() => Name, new NameValidator());
            SetValidator(() => Birthday, new BirthdayValidator());
            SetValidator(() => ZipCode, new AndroidZipCodeValidator());
            SetValidator(() => Address, new AddressValidate());
            SetValidator(() => MailAddress, new MailAddressValidator());
            SetValidator(() => LoginGender, new SexValidator());

            // The LGCode validator is registered only while the limitation setting is on, built
            // from the configured default code and name; otherwise no validator is set for LGCode
            // here.
            if (SettingsManager.Settings.ProfileInputLGCodeLimitationEnabled)
            {
                SetValidator(() => LGCode, new LGCodeValidator(
                    SettingsManager.Settings.ProfileInputDefaultLGCode,
                    SettingsManager.Settings.ProfileInputDefaultLGName));
            }

            _dataSyncService = dataSyncService;
            _lGCodeService = lGCodeService;
        }

        private string _accessTokenForWEB;
        private string _sessionIDForWEB;
        /// <summary>
        /// Writes backing fields directly, so no change notifications or validation fire. The web
        /// token and session ID have no public property and reach only the navigation parameters
        /// built by the submit command.
        /// </summary>
        public void Init(string token, string tokenSecret, int loginType, string accessTokenForWEB, string sessionIDForWEB)
        {
            _token = token;
            _tokenSecret = tokenSecret;
            _loginType = loginType;
            _accessTokenForWEB = accessTokenForWEB;
            _sessionIDForWEB = sessionIDForWEB;
        }

        /// <summary>
        /// Starts at the configured default code, read once when the instance is created.
        /// </summary>
        private string _lgcode = SettingsManager.Settings.ProfileInputDefaultLGCode;

        public string LGCode
        {
            get { return _lgcode; }
            set
            {
                if (_lgcode == value) return;
                _lgcode = value;
                RaisePropertyChanged(() => LGCode);
                // Validated on every change, including the values the address search writes and
                // the clearing done by ZipCode.
                ValidateProperty(() => LGCode);
            }
        }

        private string _token;

        public string Token
        {
            get { return _token; }
            set
            {
                if (_token == value) return;
                _token = value;
                RaisePropertyChanged(() => Token);
            }
        }

        private string _tokenSecret;

        public string TokenSecret
        {
            get { return _tokenSecret; }
            set
            {
                if (_tokenSecret == value) return;
                _tokenSecret = value;
                RaisePropertyChanged(() => TokenSecret);
            }
        }

        private int _loginType;

        public int LoginType
        {
            get { return _loginType; }
            set
            {
                if (_loginType == value) return;
                _loginType = value;
                RaisePropertyChanged(() => LoginType);
            }
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value) return;
                _name = value;
                RaisePropertyChanged(() => Name);
                ValidateProperty(() => Name);
            }
        }

        /// <summary>
        /// Prefilled with the configured default zip only when the Android display setting is on;
        /// otherwise null until the user types one.
        /// </summary>
        private string _zipCode = SettingsManager.Settings.ProfileInputShowDefaultZipCode_Android ?
            SettingsManager.Settings.ProfileInputDefaultZipCode : null;

        public string ZipCode
        {
            get { return _zipCode; }
            set
            {
                if (_zipCode == value) return;
                _zipCode = value;
                RaisePropertyChanged(() => ZipCode);
                // Exactly seven characters start a search that is not awaited, so the setter
                // returns before any result arrives. For example, "1234567" searches, while
                // deleting back to "123456" clears LGCode, Address and the list.
                if (ZipCode.Length == 7)
                {
                    SearchLivingPlace();
                }
                else
                {
                    LGCode = string.Empty;
                    Address = string.Empty;
                    LivingPlaceList = null;
                }

                // Validation runs after the search has started or the fields have been cleared.
                ValidateProperty(() => ZipCode);
            }
        }

        /// <summary>
        /// Follows the same setting as _zipCode, so the default address appears only together with
        /// the default zip.
        /// </summary>
        private string _address = SettingsManager.Settings.ProfileInputShowDefaultZipCode_Android ?
            SettingsManager.Settings.ProfileInputDefaultAddress : null;

        public string Address
        {
            get { return _address; }
            set
            {
                if (_address == value) return;
                _address = value;
                RaisePropertyChanged(() => Address);
                ValidateProperty(() => Address);
            }
        }

        /// <summary>
        /// Starts at 1 to match _isFemaleSelected, the radio selected by default.
        /// </summary>
        private int _loginGender = 1;
        public int LoginGender
        {
            get { return _loginGender; }
            set
            {
                if (_loginGender == value) return;
                _loginGender = value;
                RaisePropertyChanged(() => LoginGender);
                ValidateProperty(() => LoginGender);
            }
        }

        private bool _isNeturalSelected;

        /// <summary>
        /// Selecting sets LoginGender to 9. Deselecting only stores false, with no notification;
        /// that is how the other two radios clear this one without calling back into their own
        /// setters.
        /// </summary>
        public bool IsNeturalSelected
        {
            get { return _isNeturalSelected; }
            set
            {
                _isNeturalSelected = value;

                if (_isNeturalSelected)
                {
                    //今のラジオ状態を他をfalseにする
                    IsManSelected = false;
                    IsFemaleSelected = false;
                    LoginGender = 9;
                    // LoginGender's setter notifies only on change, so this explicit notification
                    // also covers a value that was already 9; the same holds in the other two
                    // radios.
                    RaisePropertyChanged(() => LoginGender);
                    //画面のbindすること
                    RaisePropertyChanged(() => IsNeturalSelected);
                    RaisePropertyChanged(() => IsFemaleSelected);
                    RaisePropertyChanged(() => IsManSelected);
                }

            }
        }

        private bool _isFemaleSelected = true;

        public bool IsFemaleSelected
        {
            get { return _isFemaleSelected; }
            set
            {
                _isFemaleSelected = value;

                if (_isFemaleSelected)
                {
                    //今のラジオ状態を他をfalseにする
                    IsNeturalSelected = false;
                    IsManSelected = false;
                    // Female maps to 1.
                    LoginGender = 1;
                    RaisePropertyChanged(() => LoginGender);
                    //画面のbindすること
                    RaisePropertyChanged(() => IsNeturalSelected);
                    RaisePropertyChanged(() => IsFemaleSelected);
                    RaisePropertyChanged(() => IsManSelected);
                }

            }
        }

        private bool _isManSelected;

        public bool IsManSelected
        {
            get { return _isManSelected; }
            set
            {
                _isManSelected = value;

                if (_isManSelected)
                {
                    //今のラジオ状態を他をfalseにする
                    IsNeturalSelected = false;
                    IsFemaleSelected = false;
                    // Male maps to 0.
                    LoginGender = 0;
                    RaisePropertyChanged(() => LoginGender);
                    //画面のbindすること
                    RaisePropertyChanged(() => IsNeturalSelected);
                    RaisePropertyChanged(() => IsManSelected);
                    RaisePropertyChanged(() => IsFemaleSelected);
                }
            }
        }

        private string _birthday;

        public string Birthday
        {
            get { return _birthday; }
            set
            {
                if (_birthday == value) return;
                _birthday = value;
                RaisePropertyChanged(() => Birthday);
                ValidateProperty(() => Birthday);
            }
        }
        /// <summary>
        /// Defaults to today, the same value as BirthdayLimit's maximum; no validator is attached
        /// to it, only to Birthday.
        /// </summary>
        private DateTime _birthDayTime = DateTime.Today;
        public DateTime BirthDayTime
        {
            get { return _birthDayTime; }
            set
            {
                _birthDayTime = value;
                RaisePropertyChanged(() => BirthDayTime);

            }
        }

        /// <summary>
        /// Computed once when the instance is created. For an instance created today, the earliest
        /// allowed date is the same calendar day a hundred years back and the latest is today.
        /// </summary>
        private LimitDateSet _birthDayLimit = new LimitDateSet
        {
            MinimumDate = DateTime.Today.AddYears(-100),
            MaximumDate = DateTime.Today
        };
        public LimitDateSet BirthdayLimit
        {
            get { return _birthDayLimit; }
        }

        private string _mailAddress;

        public string MailAddress
        {
            get { return _mailAddress; }
            set
            {
                if (_mailAddress == value) return;
                _mailAddress = value;
                RaisePropertyChanged(() => MailAddress);
                ValidateProperty(() => MailAddress);
            }
        }

        /// <summary>
        /// Busy flag for the genre request; the submit command sets it only around that call.
        /// </summary>
        private bool _isRequesting;
        public bool IsRequesting
        {
            get { return _isRequesting; }
            set
            {
                if (_isRequesting == value) return;
                _isRequesting = value;
                RaisePropertyChanged(() => IsRequesting);
            }
        }

        private MvxCommand _openLoginProfileConfirmOrGenreSelectViewCommand;
        public System.Windows.Input.ICommand OpenLoginProfileConfirmOrGenreSelectViewCommand
        {
            get
            {
                _openLoginProfileConfirmOrGenreSelectViewCommand = _openLoginProfileConfirmOrGenreSelectViewCommand ??
                    new MvxCommand(async () =>
                    {
                        // Stops with no request and no navigation when validation fails.
                        if (!Validate(true))
                        {
                            return;
                        }

                        List<GenreInfo> genreInfos = new List<GenreInfo>();
                        // Codes starting with "14" skip the genre request because they go to the
                        // web form. An empty LGCode also skips it and ends at the confirmation
                        // screen.
                        if (!String.IsNullOrEmpty(LGCode) && !LGCode.StartsWith("14", StringComparison.OrdinalIgnoreCase))
                        {
                            IsRequesting = true;
                            DeliveryGenreResponse res = await _dataSyncService.GetGenreInfoAsync(LGCode);
                            // 保持している欲しい物ジャンルをすべて削除
                            _lGCodeService.DeleteAllGenreInfo();
                            if (res.Status)
                            {
                                // A successful answer with no genres stores nothing and leads to
                                // the confirmation screen.
                                if (res.Data.DeliveryGenres != null && res.Data.DeliveryGenres.Count > 0)
                                {
                                    foreach (UserDeliveryGenre userDeliveryGenre in res.Data.DeliveryGenres)
                                    {
                                        // Every genre is stored unselected, keeping the server's
                                        // order value.
                                        genreInfos.Add(new GenreInfo
                                        {
                                            GenreID = userDeliveryGenre.GenreID,
                                            GenreName = userDeliveryGenre.GenreName,
                                            IsSelected = false,
                                            Order = userDeliveryGenre.Order
                                        });
                                    }

                                    // 欲しい物ジャンル一覧を保存
                                    _lGCodeService.InsertAllGenreInfo(genreInfos);
                                }
                            }
                            else
                            {
                                // Cleared before the dialog and the early return, because the
                                // shared reset after this block is skipped.
                                IsRequesting = false;

                                Mvx.Resolve<IDialogUtil>().ShowConfirmDialog(
                                   "",
                                   "データ同期に失敗しました。" + "\r\n",
                                   () =>
                                   {

                                   }
                                   );

                                return;
                            }
                            IsRequesting = false;
                        }

                        // A "14" prefix opens the web form without token, login type or LGCode.
                        // Otherwise the genre selection opens when genres were loaded, and the
                        // confirmation screen opens when none were. The last two receive the same
                        // parameter set.
                        if (!String.IsNullOrEmpty(LGCode) && LGCode.StartsWith("14", StringComparison.OrdinalIgnoreCase))
                        {
                            ShowViewModel<LoginProfileWebViewModel>(new LoginProfileWebViewModel.LoginProfileParam
                            {
                                name = _name,
                                zipCode = _zipCode,
                                gender = _loginGender,
                                birthDayTime = _birthDayTime,
                                address = _address,
                                mailAddress = _mailAddress,
                                accessTokenForWEB = _accessTokenForWEB,
                                sessionIDForWEB = _sessionIDForWEB
                            });
                        }
                        else if (genreInfos.Count > 0)
                        {
                            ShowViewModel<LoginProfileGenreSelectViewModel>(new LoginProfileConfirmViewModelParam
                            {
                                token = _token,
                                tokenSecret = _tokenSecret,
                                loginType = _loginType,
                                name = _name,
                                zipCode = _zipCode,
                                gender = _loginGender,
                                birthDayTime = _birthDayTime,
                                address = _address,
                                mailAddress = _mailAddress,
                                lgCode = LGCode,
                                accessTokenForWEB = _accessTokenForWEB,
                                sessionIDForWEB = _sessionIDForWEB
                            });
                        }
                        else
                        {
                            ShowViewModel<LoginProfileConfirmViewModel>(new LoginProfileConfirmViewModelParam
                            {
                                token = _token,
                                tokenSecret = _tokenSecret,
                                loginType = _loginType,
                                name = _name,
                                zipCode = _zipCode,
                                gender = _loginGender,
                                birthDayTime = _birthDayTime,
                                address = _address,
                                mailAddress = _mailAddress,
                                lgCode = LGCode,
                                accessTokenForWEB = _accessTokenForWEB,
                                sessionIDForWEB = _sessionIDForWEB
                            });
                        }
                    });
                return _openLoginProfileConfirmOrGenreSelectViewCommand;
            }
        }

        private MvxCommand _openLoginNewAccountViewCommand;
        public System.Windows.Input.ICommand OpenLoginNewAccountViewCommand
        {
            get
            {
                _openLoginNewAccountViewCommand = _openLoginNewAccountViewCommand ??
                    new MvxCommand(() =>
                    {
                        // Closes this view model without saving anything entered.
                        this.Close(this);
                    });
                return _openLoginNewAccountViewCommand;
            }
        }

        private MvxCommand _searchButtonCommand;
        public System.Windows.Input.ICommand SearchButtonCommand
        {
            get
            {
                _searchButtonCommand = _searchButtonCommand ??
                    new MvxCommand(() =>
                    {
                        // Started without awaiting; the command returns at once and the result
                        // lands through the property setters.
                        SearchLivingPlace();
                    });
                return _searchButtonCommand;
            }
        }

        /// <summary>
        /// Always returns OK; the outcome shows only in LGCode, Address and LivingPlaceList.
        /// </summary>
        public async Task<HttpResultEnum> SearchLivingPlace()
        {
            // 入力された郵便番号が正しいかチェック
            if (!string.IsNullOrEmpty(_zipCode) && _zipCode.Length > 7)
            {
                // Trimming goes through the ZipCode setter, which sees seven characters and starts
                // a nested search before this one continues. For example, "12345678" becomes
                // "1234567", and that value is searched twice.
                ZipCode = _zipCode.Substring(0, 7);
            }
            // Captured before the await, so the reply can be matched against the zip in place when
            // it arrives.
            string requestedZipCode = ZipCode;
            LivingPlaceResponse res = await _dataSyncService.GetLivingPlaceAsync(requestedZipCode);

            // A reply is applied only if the zip is still seven characters long and unchanged. For
            // example, typing "1234567" and then "1234568" before the first reply arrives discards
            // that first reply.
            if (_zipCode.Length == 7 && _zipCode == requestedZipCode)
            {

                if (res.Status && res.Data != null && res.Data.Count > 0)
                {

                    // With the limitation on, only entries carrying the default code are kept.
                    if (SettingsManager.Settings.ProfileInputLGCodeLimitationEnabled)
                    {
                        LivingPlaceList = res.Data
                        .Where(o => o.LGCode == SettingsManager.Settings.ProfileInputDefaultLGCode)
                        .ToList();
                    }
                    else
                    {
                        LivingPlaceList = res.Data;
                    }

                    if (LivingPlaceList != null && LivingPlaceList.Count > 0)
                    {
                        // The first kept entry fills both fields, and LGCode's setter validates
                        // the new code.
                        LGCode = LivingPlaceList[0].LGCode;
                        Address = LivingPlaceList[0].TotalAddress;
                    }
                    else
                    {
                        // When no entry matched the default code, LGCode takes the first
                        // unfiltered entry's code. Address keeps its old value, and
                        // LivingPlaceList stays an empty list.
                        LGCode = res.Data[0].LGCode;
                    }
                }
                else
                {
                    // A failed or empty reply sets a fixed marker code rather than an empty one,
                    // and clears the address and the list.
                    LGCode = "UnKnownLGCode";
                    Address = "";
                    LivingPlaceList = null;
                }
            }

            return HttpResultEnum.OK;
        }
    }
}
