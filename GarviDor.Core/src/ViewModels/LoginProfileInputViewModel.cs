/*
 * Collects the profile entered after a login: name, postal code, address, gender, birthday and
 * mail address. It validates that profile and routes the user to the next registration screen.
 * Init stores the token, token secret, login type and web credentials, which are only forwarded
 * later as navigation parameters. Typing a seven-character postal code starts SearchLivingPlace,
 * which fills LGCode, Address, LivingPlaceList and IsKanagawa from the lookup. On submission, the
 * command validates the form and, unless IsKanagawa is set, replaces the stored genre list for the
 * LG code. It then opens the web, genre-selection or confirmation screen. Three boolean properties
 * act as a radio group that keeps LoginGender in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using GarviDor.Core.Http;
using GarviDor.Core.Services;
using GarviDor.Core.Validator;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Utils;
using GarviDor.Core.Enums;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels
{
    /// <summary>
    /// Validation rules are registered in the constructor and run per property from each setter
    /// through ValidatableViewModel.
    /// </summary>
    public class LoginProfileInputViewModel : ValidatableViewModel
    {
        protected IDataSyncService _dataSyncService;
        protected ILGCodeService _lGCodeService;
        private string _accessTokenForWEB;
        private string _sessionIDForWEB;

        /// <summary>
        /// A public field, so assigning it raises no change notification. It is null after a failed
        /// lookup or once the postal code is shorter than seven characters.
        /// </summary>
        public List<LivingPlaceResponseData> LivingPlaceList;
        /// <summary>
        /// The LG code starts from the settings value, so submission can pass validation before any
        /// postal code lookup.
        /// </summary>
        string _lgcode = GarviDor.Core.Utils.SettingsManager.Settings.LGCode;
        string _token;
        string _tokenSecret;
        int _loginType;
        string _name;
        /// <summary>
        /// These defaults are assigned directly to the fields rather than through the ZipCode
        /// setter. A prefilled code therefore does not start a lookup or validation until the user
        /// edits it.
        /// </summary>
        string _zipCode = GarviDor.Core.Utils.SettingsManager.Settings.ProfileInputShowDefaultZipCode_iOS ? GarviDor.Core.Utils.SettingsManager.Settings.ProfileInputDefaultZipCode : null;
        string _address = GarviDor.Core.Utils.SettingsManager.Settings.ProfileInputShowDefaultZipCode_iOS ? GarviDor.Core.Utils.SettingsManager.Settings.ProfileInputDefaultAddress : null;
        /// <summary>
        /// The gender defaults to NotSure, with the no-answer flag true so the radio group starts
        /// consistent.
        /// </summary>
        int _loginGender = (int)Gender.NotSure;
        bool _isFemaleSelected;
        bool _isManSelected;
        bool _isNoAnswerSelected = true;
        string _birthday;
        DateTime _birthDayTime;
        /// <summary>
        /// The allowed birthday range is 100 years back up to today, fixed when the view model is
        /// created and exposed read-only through BirthdayLimit.
        /// </summary>
        LimitDateSet _birthDayLimit = new LimitDateSet()
        {
            MinimumDate = DateTime.Today.AddYears(-100),
            MaximumDate = DateTime.Today
        };
        string _mailAddress;
        bool _isRequesting;

        MvxCommand _openLoginProfileConfirmOrGenreSelectViewCommand;
        MvxCommand _openLoginNewAccountViewCommand;
        MvxCommand _searchButtonCommand;

        public LoginProfileInputViewModel(IDataSyncService dataSyncService,
                                          IScheduleService scheduleService,
                                          ILGCodeService lGCodeService,
                                          IMvxMessenger messenger)
            : base(dataSyncService, scheduleService, lGCodeService, messenger)
        {
            // Name, birthday, postal code and mail address always get validators. LGCode gets one
            // only when the LG code limitation is enabled, built from the default code and name in
            // settings.
            SetValidator(() => Name, new NameValidator());
            SetValidator(() => Birthday, new BirthdayForIOSValidator());
            SetValidator(() => ZipCode, new ZipCodeValidator());
            SetValidator(() => MailAddress, new MailAddressValidator());
            if (GarviDor.Core.Utils.SettingsManager.Settings.ProfileInputLGCodeLimitationEnabled)
            {
                // LGコード制約時
                SetValidator(() => LGCode, new LGCodeValidator(GarviDor.Core.Utils.SettingsManager.Settings.ProfileInputDefaultLGCode, GarviDor.Core.Utils.SettingsManager.Settings.ProfileInputDefaultLGName));
            }

            _dataSyncService = dataSyncService;
            _lGCodeService = lGCodeService;

        }

        /// <summary>
        /// MvvmCross calls this with the navigation parameters. It writes the fields directly, so
        /// no change notifications are raised.
        /// </summary>
        public void Init(string token, string tokenSecret, int loginType, string accessTokenForWEB, string sessionIDForWEB)
        {
            _token = token;
            _tokenSecret = tokenSecret;
            _loginType = loginType;
            _accessTokenForWEB = accessTokenForWEB;
            _sessionIDForWEB = sessionIDForWEB;
        }

        public string LGCode
        {
            get { return _lgcode; }
            set
            {
                // Equal values return early, which skips both the notification and the
                // revalidation.
                if (_lgcode == value)
                    return;
                _lgcode = value;
                RaisePropertyChanged(() => LGCode);
                ValidateProperty(() => LGCode);
            }
        }

        /// <summary>
        /// A plain auto-property, so changes raise no notification. SearchLivingPlace and the
        /// ZipCode setter write it, and the submit command reads it.
        /// </summary>
        public bool IsKanagawa
        {
            get;
            set;
        }

        //Token
        public string Token
        {
            get { return _token; }
            set
            {
                if (_token == value)
                    return;
                _token = value;
                RaisePropertyChanged(() => Token);
            }
        }

        //TokenSecret
        public string TokenSecret
        {
            get { return _tokenSecret; }
            set
            {
                if (_tokenSecret == value)
                    return;
                _tokenSecret = value;
                RaisePropertyChanged(() => TokenSecret);
            }
        }

        //LoginType
        public int LoginType
        {
            get { return _loginType; }
            set
            {
                if (_loginType == value)
                    return;
                _loginType = value;
                RaisePropertyChanged(() => LoginType);
            }
        }

        //お名前
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value)
                    return;
                _name = value;
                RaisePropertyChanged(() => Name);
                ValidateProperty(() => Name);
            }
        }

        //郵便番号
        public string ZipCode
        {
            get
            {
                return _zipCode;
            }
            set
            {
                // Values of eight or more characters are dropped, which caps input at seven. A
                // null value would reach .Length here.
                if (_zipCode == value || value.Length >= 8)
                    return;
                _zipCode = value;
                RaisePropertyChanged(() => ZipCode);

                // Example: "1234567" starts a lookup. "123456" instead clears LGCode, Address,
                // LivingPlaceList and IsKanagawa. LGCode is cleared through its setter, so it is
                // revalidated.
                if (ZipCode.Length == 7)
                {
                    // The task is not awaited, so the setter returns and validates before the
                    // lookup's results arrive through the LGCode and Address setters.
                    SearchLivingPlace();
                }
                else
                {
                    LGCode = string.Empty;
                    Address = string.Empty;
                    LivingPlaceList = null;
                    IsKanagawa = false;
                }
                ValidateProperty(() => ZipCode);
            }
        }

        //住所
        public string Address
        {
            get { return _address; }
            set
            {
                if (_address == value)
                    return;
                _address = value;
                RaisePropertyChanged(() => Address);
            }
        }

        //性別判定
        public int LoginGender
        {
            get { return _loginGender; }
            set
            {
                if (_loginGender == value)
                    return;
                _loginGender = value;
                RaisePropertyChanged(() => LoginGender);
            }
        }

        //性別選択女性true false管理
        public bool IsFemaleSelected
        {
            get { return _isFemaleSelected; }
            set
            {
                _isFemaleSelected = value;
                // Only a true value triggers the group logic. Setting false just stores the flag.
                if (_isFemaleSelected)
                {
                    // Clearing the other flags through their setters stops there, because their
                    // blocks run only for true. The cross-updates therefore never recurse.
                    IsManSelected = false;
                    IsNoAnswerSelected = false;
                    LoginGender = (int)Gender.Female;
                    RaisePropertyChanged(() => LoginGender);
                    RaisePropertyChanged(() => IsFemaleSelected);
                    RaisePropertyChanged(() => IsManSelected);
                    RaisePropertyChanged(() => IsNoAnswerSelected);
                }
            }
        }

        //性別選択男性true false管理
        public bool IsManSelected
        {
            get { return _isManSelected; }
            set
            {
                _isManSelected = value;
                if (_isManSelected)
                {
                    IsFemaleSelected = false;
                    IsNoAnswerSelected = false;
                    LoginGender = (int)Gender.Male;
                    RaisePropertyChanged(() => LoginGender);
                    RaisePropertyChanged(() => IsManSelected);
                    RaisePropertyChanged(() => IsFemaleSelected);
                    RaisePropertyChanged(() => IsNoAnswerSelected);
                }
            }
        }

        //性別選択未回答true false管理
        public bool IsNoAnswerSelected
        {
            get { return _isNoAnswerSelected; }
            set
            {
                _isNoAnswerSelected = value;
                // Selecting no answer puts LoginGender back to NotSure and clears both other
                // flags, the same way as the two setters above.
                if (_isNoAnswerSelected)
                {
                    IsFemaleSelected = false;
                    IsManSelected = false;
                    LoginGender = (int)Gender.NotSure;
                    RaisePropertyChanged(() => LoginGender);
                    RaisePropertyChanged(() => IsManSelected);
                    RaisePropertyChanged(() => IsFemaleSelected);
                    RaisePropertyChanged(() => IsNoAnswerSelected);
                }
            }
        }

        //生年月日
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

        //生年月日 for ios
        public DateTime BirthDayTime
        {
            // The DateTime birthday is forwarded on navigation. The string Birthday is the one
            // that is validated.
            get
            {
                return _birthDayTime;
            }
            set
            {
                _birthDayTime = value;
                RaisePropertyChanged(() => BirthDayTime);
            }
        }

        //生年月日の年月日設定limit
        public LimitDateSet BirthdayLimit
        {
            get { return _birthDayLimit; }
        }

        //メールアドレス
        public string MailAddress
        {
            get { return _mailAddress; }
            set
            {
                if (_mailAddress == value)
                    return;
                _mailAddress = value;
                RaisePropertyChanged(() => MailAddress);
                ValidateProperty(() => MailAddress);
            }
        }

        //IsRequesting
        public bool IsRequesting
        {
            get { return _isRequesting; }
            set
            {
                if (_isRequesting == value)
                    return;
                _isRequesting = value;
                RaisePropertyChanged(() => IsRequesting);
            }
        }

        /// <summary>
        /// 利用規約確認画面へ遷移コマンド
        /// </summary>
        public ICommand OpenLoginProfileConfirmOrGenreSelectViewCommand
        {
            get
            {
                _openLoginProfileConfirmOrGenreSelectViewCommand = _openLoginProfileConfirmOrGenreSelectViewCommand ?? new MvxCommand(async () =>
                {
                    // Without the LG code limitation, submission stops when Validate(IsKanagawa)
                    // fails, or when a postal code was entered but Address is still empty. With
                    // the limitation, Validate(false) alone decides.
                    if (!GarviDor.Core.Utils.SettingsManager.Settings.ProfileInputLGCodeLimitationEnabled)
                    {
                        if (!Validate(IsKanagawa)
                            || ((!string.IsNullOrEmpty(ZipCode)) && string.IsNullOrEmpty(Address)))
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (!Validate(false))
                        {
                            return;
                        }
                    }

                    // ジャンル情報のデータ取得
                    List<GenreInfo> genreInfos = new List<GenreInfo>();
                    // When IsKanagawa is set the genre request is skipped and genreInfos stays
                    // empty, so no genre table change happens on this path.
                    if (!IsKanagawa)
                    {
                        // IsRequesting stays true for the whole request and is cleared on both the
                        // failure path and the success path.
                        IsRequesting = true;
                        var genreResponse = await _dataSyncService.GetGenreInfoAsync(LGCode);

                        // Stored genres are deleted before the response status is checked, so a
                        // failed or empty response leaves the table empty.
                        _lGCodeService.DeleteAllGenreInfo();
                        if (genreResponse.Status)
                        {
                            if (genreResponse.Data.DeliveryGenres != null
                                && genreResponse.Data.DeliveryGenres.Count > 0)
                            {
                                // Each delivered genre is copied with IsSelected false, keeping
                                // the server's order value, and all are inserted in one call.
                                foreach (var genre in genreResponse.Data.DeliveryGenres)
                                {
                                    genreInfos.Add(new GenreInfo
                                    {
                                        GenreID = genre.GenreID,
                                        GenreName = genre.GenreName,
                                        IsSelected = false,
                                        Order = genre.Order
                                    });
                                }
                                // ジャンル情報のデータベースへの挿入
                                _lGCodeService.InsertAllGenreInfo(genreInfos);
                            }
                        }
                        else
                        {
                            IsRequesting = false;
                            // On failure the dialog is shown and navigation is abandoned, so the
                            // user stays on this screen.
                            Mvx.Resolve<IDialogUtil>().ShowConfirmDialog(string.Empty, "データ同期に失敗しました。\r\n", (() => { }));
                            return;
                        }
                        IsRequesting = false;
                    }

                    // 神奈川画面遷移
                    if (IsKanagawa)
                    {
                        // The web screen receives the profile and the web credentials, but not the
                        // token, token secret, login type or LGCode.
                        ShowViewModel<LoginProfileWebViewModel>(new {name = _name, zipCode = _zipCode, gender = _loginGender,
                                                                     birthDayTime = _birthDayTime, address = _address, mailAddress = _mailAddress,
                                                                     accessTokenForWEB = _accessTokenForWEB, sessionIDForWEB = _sessionIDForWEB});
                    }
                    else if (genreInfos.Count > 0)
                    {
                        // At least one genre was fetched, so the user picks genres next. The full
                        // profile, credentials and LGCode are passed along.
                        ShowViewModel<LoginProfileGenreSelectViewModel>(new {token = _token, tokenSecret = _tokenSecret, loginType = _loginType, name = _name,
                                                                             zipCode = _zipCode, gender = _loginGender, birthDayTime = _birthDayTime, address = _address, mailAddress = _mailAddress,
                                                                             lgCode = LGCode, accessTokenForWEB = _accessTokenForWEB, sessionIDForWEB = _sessionIDForWEB});
                    }
                    else
                    {
                        // No genres came back, so the genre step is skipped and the confirmation
                        // screen receives the same parameters.
                        ShowViewModel<LoginProfileConfirmViewModel>(new {token = _token, tokenSecret = _tokenSecret, loginType = _loginType, name = _name,
                            zipCode = _zipCode, gender = _loginGender, birthDayTime = _birthDayTime, address = _address, mailAddress = _mailAddress,
                            lgCode = LGCode, accessTokenForWEB = _accessTokenForWEB, sessionIDForWEB = _sessionIDForWEB});
                    }
                });
                return _openLoginProfileConfirmOrGenreSelectViewCommand;
            }
        }

        /// <summary>
        /// 新規アカウントでログイン画面へ遷移コマンド
        /// </summary>
        public ICommand OpenLoginNewAccountViewCommand
        {
            get
            {
                _openLoginNewAccountViewCommand = _openLoginNewAccountViewCommand ?? new MvxCommand(() =>
                {
                    // Closing this view model returns to the screen that opened it.
                    Close(this);
                });
                return _openLoginNewAccountViewCommand;
            }
        }

        public ICommand SearchButtonCommand
        {
            get
            {
                _searchButtonCommand = _searchButtonCommand ?? new MvxCommand(() =>
                    {
						// The returned task is discarded, so the command finishes before the
						// lookup does.
						SearchLivingPlace();
                    });
                return _searchButtonCommand;
            }
        }

        /// <summary>
        /// Queries living places for the current postal code and applies the result only if the
        /// code is still the same seven characters when the response arrives.
        /// </summary>
        public async Task<HttpResultEnum> SearchLivingPlace()
        {
            // Trimming goes through the ZipCode setter. Because the trimmed value has seven
            // characters, that setter starts a second lookup of its own.
            if (!string.IsNullOrEmpty(ZipCode) && ZipCode.Length > 7)
            {
                ZipCode = ZipCode.Substring(0, 7);
            }

            // The snapshot makes late responses harmless. If the user types "1234567" and deletes
            // a digit before the reply, ZipCode no longer equals the snapshot and nothing is
            // applied.
            string zipCodeTemp = ZipCode;
            var response = await _dataSyncService.GetLivingPlaceAsync(zipCodeTemp);
            // Shorter codes are still sent to the service, but their results are ignored here.
            if (zipCodeTemp.Length == 7 && zipCodeTemp == ZipCode)
            {
                if (response.Status && response.Data != null && response.Data.Count > 0)
                {
                    if (GarviDor.Core.Utils.SettingsManager.Settings.ProfileInputLGCodeLimitationEnabled)
                    {
                        // With the limitation, only entries matching the default LG code in
                        // settings are kept, which can leave the list empty.
                        LivingPlaceList = response.Data.Where(o => o.LGCode == GarviDor.Core.Utils.SettingsManager.Settings.ProfileInputDefaultLGCode).ToList();
                    }
                    else
                    {
                        LivingPlaceList = response.Data;
                    }

                    if (LivingPlaceList != null && LivingPlaceList.Count > 0)
                    {
                        LGCode = LivingPlaceList[0].LGCode;
                        Address = LivingPlaceList[0].TotalAddress;
                    }
                    else
                    {
                        // When filtering removed every entry, LGCode comes from the first
                        // unfiltered entry and Address is left as it was. With the limitation on,
                        // that code is then checked by LGCodeValidator.
                        LGCode = response.Data[0].LGCode;
                    }

                    // A non-empty LGCode starting with "14" sets IsKanagawa. Any other code, or an
                    // empty one, clears it.
                    IsKanagawa = !string.IsNullOrEmpty(LGCode) && LGCode.StartsWith("14", StringComparison.Ordinal) ? true : false;
                }
                else
                {
                    // A failed or empty lookup stores this fixed placeholder code and clears the
                    // address, the list and IsKanagawa.
                    LGCode = "UnKnownLGCode";
                    Address = "";
                    LivingPlaceList = null;
                    IsKanagawa = false;
                }
            }
            // The method returns OK for every outcome, including failed lookups and ignored stale
            // responses.
            return HttpResultEnum.OK;
        }
    }
}
