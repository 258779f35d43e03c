/*
 * Shows the profile that the previous screen passed in through Init so the user can confirm it.
 * Submission is allowed only when both agreement flags are on. SaveData then turns the stored
 * fields into a LoginProfileRequest, filling empty values with defaults. On success it stores the
 * returned tokens, forces a data sync and moves to the finish screen. On failure it fills the
 * dialog fields and publishes a LoginErrorMessage. OpenIDLogin is a separate path: it logs in
 * again with the stored token pair and opens the main screen or a profile input screen depending
 * on the reply. Start must run before the genre-based members or SaveData are used, because
 * _genreInfo stays null until Start or the GenreInfo setter assigns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.ViewModels;
using GarviDor.Core.Utils;
using GarviDor.Core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System.Windows.Input;
using Acr.Settings;
using GarviDor.Core.Enums;
using GarviDor.Core.Http;
using GarviDor.Core.Manager;
using GarviDor.Core.ViewModels.Messages;

namespace GarviDor.Core.ViewModels
{
    /// <summary>
    /// _dataSyncService, _messenger, IsConnecting, AccessToken, AccessTokenForWEB, SessionIDForWEB
    /// and the base DataSync come from BaseDataSyncViewModel and are used here as given.
    /// </summary>
    public class LoginProfileConfirmViewModel : BaseDataSyncViewModel
    {
        // パラメータ（LoginProfileInputViewModelから引き継ぐ）
        private string _accessTokenForWEB;
        // セッションID
        private string _sessionIDForWEB;
        /// <summary>
        /// Used only in Start, to load the genre list.
        /// </summary>
        protected ILGCodeService _lGCodeService;
        /// <summary>
        /// Appended as the lgcode query value in both web view commands.
        /// </summary>
        private string _lgCode; 
        // OpenID認証プロバイダアクセストークン
        private string _token;
        private string _tokenSecret;
        /// <summary>
        /// Passed unchanged to OpenIDLoginAsync as the login type and forwarded to the profile
        /// input screens.
        /// </summary>
        private int _loginType;
        private string _name;
        private string _comfirmZipCode;
        private string _address;
        private int _sex;
        private string _mailAddress;

        private string _dialogMsg;
        /// <summary>
        /// Starts as true, which keeps the dialog hidden; SaveData sets it to false on either
        /// failure branch to show DialogMsg.
        /// </summary>
        private bool _isDialogHidden = true;

        // 利用規約同意
        private bool _isUsageAgreed;
        // 同意事項
        private bool _isPersonProtocolAgreed;

        /// <summary>
        /// Defaults to today at 08:00 until Init overwrites it. SaveData treats only
        /// default(DateTime) as "no birthday".
        /// </summary>
        private DateTime _birthDayTime = DateTime.Today.AddHours(8);

        /// <summary>
        /// Starts as true, so the unchecked-agreement error stays hidden until a submit is
        /// attempted without both agreements.
        /// </summary>
        private bool _isNotShowErrorUncheckMessage = true;
        // 興味のあるジャンルの情報
        private List<GenreInfo> _genreInfo;

        // 利用規約同意
        private MvxCommand _isUsageAgreedCommand;
        // 同意事項
        private MvxCommand _isPersonProtocolAgreedCommand;
        private MvxCommand _openBackViewCommand;
        private MvxCommand _openLoginProfileFinishViewCommand;
        private MvxCommand _openUserRegistCommand;
        private MvxCommand _openPersonProtocolCommand;

        public LoginProfileConfirmViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger, ILGCodeService lGCodeService)
          : base(dataSyncService, scheduleService, messenger)
        {
            _lGCodeService = lGCodeService;
        }
        /// <summary>
        /// Loads the genres the user can pick. IsGenreExist, SelectedGenre and SaveData enumerate
        /// this list, so they depend on this call having run first.
        /// </summary>
        public override void Start()
        {
           base.Start();
            _genreInfo = _lGCodeService.FindAllGenreInfo();

        }

        /// <summary>
        /// MvvmCross matches navigation values to these parameters by name. The fields are set
        /// directly, without raising PropertyChanged, so views pick the values up when they first
        /// bind.
        /// </summary>
        public void Init(string token, string tokenSecret, int loginType, string name, string zipCode, int gender, DateTime birthDayTime, string address, string mailAddress, string lgCode, string accessTokenForWEB, string sessionIDForWEB)
        {
            _token = token;
            _tokenSecret = tokenSecret;
            _loginType = loginType;
            _name = name;
            _sex = gender;
            _birthDayTime = birthDayTime;
            _comfirmZipCode = zipCode;
            _address = address;
            _mailAddress = mailAddress;
            _lgCode = lgCode;
            _accessTokenForWEB = accessTokenForWEB;
            _sessionIDForWEB = sessionIDForWEB;
        }

        /// <summary>
        /// Like most setters in this class, this returns early on an equal value, so no
        /// notification fires for a repeated assignment.
        /// </summary>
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
        public string TokenSecret
        {
            get
            {
                return _tokenSecret;
            }
            set
            {
                if (_tokenSecret == value) return;
                _tokenSecret = value;
                RaisePropertyChanged(() => TokenSecret);
            }
        }
        public int LoginType
        {
            get
            {
                return _loginType;
            }
            set
            {
                if (_loginType == value) return;
                _loginType = value;
                RaisePropertyChanged(() => LoginType);
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name == value) return;
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }
        public string ComfirmZipCode
        {
            get
            {
                return _comfirmZipCode;
            }
            set
            {
                if (_comfirmZipCode == value) return;
                _comfirmZipCode = value;
                RaisePropertyChanged(() => ComfirmZipCode);
            }
        }
        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                if (_address == value) return;
                _address = value;
                RaisePropertyChanged(() => Address);
            }
        }
        public int Sex
        {
            get {
                return _sex;
            }
            set
            {
                if (_sex == value) return;
                _sex = value;
                RaisePropertyChanged(() => Sex);
            }
        }
        /// <summary>
        /// The NotSure value is shown as its display name alone. Every other value gets the
        /// character 性 appended to its display name.
        /// </summary>
        public string GenderString
        {
            get
            {
                if (_sex == (int)Gender.NotSure)
                {
                    return EnumUtil<Gender>.DisplayName((Gender)_sex);
                }
                else
                {
                    return EnumUtil<Gender>.DisplayName((Gender)_sex) + "性";
                }
            }
        }

        public DateTime BirthDayTime
        {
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
        /// <summary>
        /// Computed from BirthDayTime on each read. It raises no notification of its own, so a
        /// change to BirthDayTime does not notify bindings to Birthday.
        /// </summary>
        public string Birthday
        {
            get
            {
                return DateUtil.YyyyMMddJapaneseStringFromDate(BirthDayTime);
            }
        }


        public string MailAddress
        {
            get
            {
                return _mailAddress;
            }
            set
            {
                if (_mailAddress == value) return;
                _mailAddress = value;
                RaisePropertyChanged(() => MailAddress);
            }
        }

   
        public string DialogMsg
        {
            get { return _dialogMsg; }
            set
            {
                if (_dialogMsg == value) { return; }
                _dialogMsg = value;
                RaisePropertyChanged(() => DialogMsg);
            }
        }
        public bool IsDialogHidden
        {
            get { return _isDialogHidden; }
            set
            {
                if (_isDialogHidden == value) return;
                _isDialogHidden = value;
                RaisePropertyChanged(() => IsDialogHidden);
            }
        }
        // 利用規約同意
        public bool IsUsageAgreed
        {
            get
            {
                return _isUsageAgreed;
            }
            set
            {
                _isUsageAgreed = value;
                RaisePropertyChanged(() => IsUsageAgreed);
                // The error flag is notified only when it becomes true. Unchecking an agreement
                // sets the field to false silently, so the error stays hidden until the submit
                // command assigns the property.
                _isNotShowErrorUncheckMessage = _isUsageAgreed && _isPersonProtocolAgreed;
                if (_isNotShowErrorUncheckMessage)
                {
                    RaisePropertyChanged(() => IsNotShowErrorUncheckMessage);
                }

            }
        }
        // 同意事項
        public bool IsPersonProtocolAgreed
        {
            get
            {
                return _isPersonProtocolAgreed;
            }
            set
            {
                _isPersonProtocolAgreed = value;
                RaisePropertyChanged(() => IsPersonProtocolAgreed);
                // Follows the same rule as IsUsageAgreed: the hide flag is recomputed from both
                // agreements, and a notification is raised only when both are on.
                _isNotShowErrorUncheckMessage = _isUsageAgreed && _isPersonProtocolAgreed;
                if (_isNotShowErrorUncheckMessage)
                {
                    RaisePropertyChanged(() => IsNotShowErrorUncheckMessage);
                }

            }
        }

        /// <summary>
        /// Returns true when at least one genre was loaded in Start.
        /// </summary>
        public bool IsGenreExist
        {
            get
            {
                return _genreInfo.Any();
            }
        }

        /// <summary>
        /// Assigning a new list raises no notification, so IsGenreExist and SelectedGenre bindings
        /// are not refreshed.
        /// </summary>
        public List<GenreInfo>GenreInfo
        {
            get
            {
                return _genreInfo;
            }
            set
            {
                if (_genreInfo == value) return;
                _genreInfo = value;
            }
        }
        /// <summary>
        /// Each selected genre name is followed by two spaces. For example, selected genres A and B
        /// give "A  B  ", and no selection gives an empty string.
        /// </summary>
        public string SelectedGenre
        {
            get
            {
                string ret = string.Empty;
                if (_genreInfo.Any(x => x.IsSelected))
                {
                    foreach (var genre in _genreInfo.Where(x => x.IsSelected))
                    {
                        ret = ret + genre.GenreName + "  ";
                    }
                }
                return ret;
            }
        }
      
        public ICommand IsUsageAgreedCommand
        {
            get
            {
                _isUsageAgreedCommand = _isUsageAgreedCommand ?? new MvxCommand(() =>
                {
                    // The toggle goes through the property rather than the field, so the agreement
                    // setter recomputes the error flag.
                    IsUsageAgreed = !IsUsageAgreed;
                });
                return _isUsageAgreedCommand;
            }
        }
        public ICommand IsPersonProtocolAgreedCommand
        {
            get
            {
                _isPersonProtocolAgreedCommand = _isPersonProtocolAgreedCommand ?? new MvxCommand(() =>
                {
                    IsPersonProtocolAgreed = !IsPersonProtocolAgreed;
                });
                return _isPersonProtocolAgreedCommand;
            }
        }

        /// <summary>
        /// Unlike the agreement setters, this setter always notifies, so the submit command can
        /// show or hide the error directly.
        /// </summary>
        public bool IsNotShowErrorUncheckMessage {
            get { return _isNotShowErrorUncheckMessage; }
            set
            {
                _isNotShowErrorUncheckMessage = value;
                RaisePropertyChanged(() => IsNotShowErrorUncheckMessage);
            }
        }

        public ICommand OpenBackViewCommand
        {
            get
            {
                _openBackViewCommand = _openBackViewCommand ?? new MvxCommand(() =>
                {
                    // Closes this view model and returns to the screen that opened it.
                    Close(this);
                });
                return _openBackViewCommand;
            }
        }

        public ICommand OpenLoginProfileFinishViewCommand
        {
            get
            {
                _openLoginProfileFinishViewCommand = _openLoginProfileFinishViewCommand ?? new MvxCommand(() =>
                {
                    // This is the only caller of SaveData here. SaveData is started without
                    // awaiting, so the command returns at once while SaveData sets and clears
                    // IsConnecting itself.
                    if(_isUsageAgreed && _isPersonProtocolAgreed)
                    {
                        IsNotShowErrorUncheckMessage = true;
                        SaveData();
                    }
                    else
                    {
                        IsNotShowErrorUncheckMessage = false;
                    }
                });
                return _openLoginProfileFinishViewCommand;
            }
        }
        /// <summary>
        /// Returns true only when the profile call succeeds and the forced sync returns OK. Passing
        /// false skips the move to the finish screen on success.
        /// </summary>
        public async Task<bool> SaveData(bool moveToLoginProfileFinishView = true)
        {
            bool isSucceeded = false;

            // Kept true for the whole request and sync. It is cleared on the failure branch and
            // again at the end, so both paths reset it.
            IsConnecting = true;

            // お気に入りジャンルIDの抽出（他サーバ対応）
            int[] genreInfo = _genreInfo.Where(p => p.IsSelected).Select(x => x.GenreID).ToArray();

            // An empty zip code or address is replaced by the settings defaults. An unset birthday
            // is sent as "0001", "01", "01". Otherwise the month and day have no zero padding: 5
            // March 1990 gives "1990", "3", "5".
            var bodyRequest = new LoginProfileRequest()
            {
                Name = _name,
                ZipCode = string.IsNullOrEmpty(_comfirmZipCode) ? SettingsManager.Settings.ProfileInputDefaultZipCode : _comfirmZipCode,
                Address = string.IsNullOrEmpty(_address) ? SettingsManager.Settings.ProfileInputDefaultAddress : _address,
                Sex = _sex,
                BirthYear = (default(DateTime)).Equals(_birthDayTime) ? "0001" : _birthDayTime.Year.ToString(),
                BirthMonth = (default(DateTime)).Equals(_birthDayTime) ? "01" : _birthDayTime.Month.ToString(),
                BirthDay = (default(DateTime)).Equals(_birthDayTime) ? "01" : _birthDayTime.Day.ToString(),
                MailAddress = _mailAddress,
                IsOriginalIdRegister = false,

                UserDeliveryGenre = genreInfo,

            };
            // The session ID received through Init identifies the web session for this call.
            var response = await _dataSyncService.LoginProfile(bodyRequest, _sessionIDForWEB);
            if (response.Status)
            {
                // The tokens are stored before syncing, so the forced sync that follows runs with
                // the new AccessToken.
                SessionIDForWEB = _sessionIDForWEB;
                AccessTokenForWEB = _accessTokenForWEB;
                AccessToken = response.Data.AccessToken;
                // Marked dirty so the forced sync actually sends and receives data. The DataSync
                // override sets the flag again.
                DataSyncManager.GetInstance().IsDirty = true;
                var httpResult = await DataSync(SyncTypeEnum.ForceSync);
                // Only OK counts as success here. Unauthorized still triggers the DataSyncMessage
                // in the override, but SaveData returns false.
                isSucceeded = httpResult == HttpResultEnum.OK;

                if (!isSucceeded)
                {
                    Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "データ同期に失敗しました。\r\n" + httpResult.ToString(), () => { });
                }
                // B.処理終了後アプリ版を通常通り立ち上げる      
                if (moveToLoginProfileFinishView && isSucceeded)
                {
                    //  ローディングインジケータを表示したまま画面遷移するためここで画面遷移
                    MoveToLoginProfileFinishView();
                }
            }
            else
            {
                IsConnecting = false;
                // The server message is compared as an exact string. That one message selects the
                // already-registered wording; any other message is shown after the generic failure
                // text.
                if ("アカウント登録済み".Equals(response.Message))
                {
                    DialogMsg = "お客様のアカウントは既にWeb版で登録済みです。\nアプリ版にもデータは引き継がれているので、このままご利用いただけます。";
                    IsDialogHidden = false;
                }
                else
                {
                    DialogMsg = "プロフィール登録に失敗しました。\r\n" + response.Message;
                    IsDialogHidden = false;
                }
                // Both failure wordings are published with the dialog text, so subscribers see the
                // same message as the dialog.
                _messenger.Publish(new LoginErrorMessage(this, DialogMsg));
            }

            IsConnecting = false;
            return isSucceeded;
        }
        /// <summary>
        /// Marks the data dirty before delegating to the base sync. It publishes DataSyncMessage
        /// for OK or Unauthorized and returns the base result unchanged.
        /// </summary>
        public override async Task<HttpResultEnum> DataSync(SyncTypeEnum syncType = SyncTypeEnum.ForceSync)
        {

            DataSyncManager.GetInstance().IsDirty = true;
            var ret = await base.DataSync(syncType);
            if (ret == HttpResultEnum.OK || ret==HttpResultEnum.Unauthorized)
            {
                _messenger.Publish(new DataSyncMessage(this));
            }
            return ret;

        }

        public ICommand OpenUserRegistCommand
        {
            get
            {
                _openUserRegistCommand = _openUserRegistCommand ?? new MvxCommand(() =>
                {
                    const string title = "利用規約";
                    // Opens the terms page in the in-app web view for the current _lgCode, with
                    // the close and Safari buttons shown.
                    ShowViewModel<LGWebViewModel>(new { url = "https://www.terms-portal.example/terms?lgcode=" + _lgCode, title = title, isHideCloseButton = false, isHideOpenWithSafariButton = false });
                 });
                return _openUserRegistCommand;
            }

        }
        public ICommand OpenPersonProtocolCommand
        {
            get
            {
                _openPersonProtocolCommand = _openPersonProtocolCommand ?? new MvxCommand(() =>
                {
                    const string title = "個人情報の取り扱いについて";
                    // Uses the same address as the terms command, with a #pp fragment added to
                    // jump to the personal-data section.
                    ShowViewModel<LGWebViewModel>(new { url = "https://www.terms-portal.example/terms?lgcode=" + _lgCode + "#pp", title = title, isHideCloseButton = false, isHideOpenWithSafariButton = false });
                 });
                return _openPersonProtocolCommand;
            }

        }
        #region 画面遷移
        public void MoveToLoginProfileFinishView()
        {
            // LoginProfileFinishViewModel.Init compares its title with a different string, so
            // opening it with this title leaves the registration setting unwritten there.
            ShowViewModel<LoginProfileFinishViewModel>(new { titleMsg = "プロフィール登録完了" });
        }

        /// <summary>
        /// Re-runs the OpenID login with the token pair and login type received in Init. Because
        /// the method is async void, callers cannot await it or see its result.
        /// </summary>
        public async void MoveToMainView(bool isForAndroid = false)
        {

            var bodyRequest = new LoginRequest()
            {
                Token = _token,
                TokenSecret = _tokenSecret
            };
            await OpenIDLogin(bodyRequest, _loginType, isForAndroid);
        }
        /// <summary>
        /// There are four outcomes. A failed status opens LoginConfirmViewModel. A null Data does
        /// nothing and returns false. A present UserID leads to a sync, then the main screen or an
        /// error dialog. A null UserID opens a profile input screen. The finally block clears
        /// IsConnecting even if the call throws.
        /// </summary>
        public async Task<bool> OpenIDLogin(LoginRequest bodyRequest, int type, bool isForAndroid)
        {
            bool ret = false;
            //  API呼び出し中
            IsConnecting = true;
            try
            {
                var response = await _dataSyncService.OpenIDLoginAsync(bodyRequest, type);
                //  API呼び出し終了
                if (response.Status)
                {
                    if (response.Data != null)
                    {
                        // The web token and session are stored before the UserID check, so both
                        // branches keep them.
                        AccessTokenForWEB = response.Data.AccessTokenForWEB;
                        SessionIDForWEB = response.Data.SessionID;
                        // UserIDが取得されたらログイン完了、終了
                        if (response.Data.UserID != null)
                        {
                            AccessToken = response.Data.AccessToken;
                            // Goes through this class's override with the default ForceSync, which
                            // marks the data dirty and may publish DataSyncMessage.
                            var httpResult = await DataSync();
                            ret = httpResult == HttpResultEnum.OK;
                            if (!ret)
                            {
                                Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "データ同期に失敗しました。\r\n" + httpResult.ToString(), () => { });
                            }
                            else
                            {
                                ShowViewModel<MainViewModel>();
                            }
                        }
                        else
                        {
                            if (isForAndroid)
                            {
                                // MvvmCross matches these anonymous property names to Init parameter
                                // names, so each key must stay spelled exactly as the receiver's
                                // parameter.
                                ShowViewModel<LoginProfileInputAndroidViewModel>(new { token = _token, tokenSecret = _tokenSecret, loginType = _loginType, accessTokenForWEB = response.Data.AccessTokenForWEB, sessionIDForWEB = response.Data.SessionID });
                            }
                            else
                            {
                                ShowViewModel<LoginProfileInputViewModel>(new { token = _token, tokenSecret = _tokenSecret, loginType = _loginType, accessTokenForWEB = response.Data.AccessTokenForWEB, sessionIDForWEB = response.Data.SessionID });
                            }
                        }

                    }
                }
                else
                {
                    ShowViewModel<LoginConfirmViewModel>();
                }
            }
            finally
            {
                IsConnecting = false;
            }

            return ret;
        }
        #endregion



    }
}
