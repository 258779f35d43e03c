/*
 * Shared sign-in logic for a view model that takes a navigation parameter. The three login
 * commands open the web login screen with a provider's login type and the current _isNewAccount
 * value. ChooseLGCommand looks a city up in LGItemList and may open a web authentication page.
 * SignInAppleID gets an Apple account, stores its user ID and passes the authorization code to
 * OpenIDLogin. OpenIDLogin stores the tokens and the provider, calls the login service, and then,
 * based on the user ID, the IsFromNewAccountKey setting and the static
 * NewAccountLoginProfileViewModel._newAccountLoginProfile, either syncs and opens the main screen,
 * reports an existing account, or goes to profile registration.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross;
using GarviDor.Core.Utils;
using Acr.Settings;
using System.Collections.Generic;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using GarviDor.Core.Enums;
using GarviDor.Core.Services;
using System.Windows.Input;
using GarviDor.Core.Manager;
using GarviDor.Core.Services.Interfaces;
using GarviDor.Core.Views.Params;
using GarviDor.Core.Http;

namespace GarviDor.Core.ViewModels
{
    /// <summary>
    /// Shared sign-in screen logic for mail, ID, Apple and municipal ID sign-in, with sync after a
    /// successful sign-in.
    /// </summary>
    public class LoginCommonViewModel<TParameter> : BaseDataSyncViewModel<TParameter> where TParameter : class
    {
        /// <summary>
        /// Maps a city display name to its local-government code. It stays null until
        /// InitLGItemList runs from Initialize, so ChooseLGCommand run before Initialize fails with
        /// a NullReferenceException. It is a public field, and InitLGItemList never replaces a list
        /// that is already set.
        /// </summary>
        public Dictionary<string, string> LGItemList;
        /// <summary>
        /// Set by the iOS view, so an existing account is flagged through
        /// iosShouldshowAccountExistsPopup instead of opening a dialog.
        /// </summary>
        public bool isIos;
        /// <summary>
        /// Set to true only in OpenIDLogin, when isForIos is passed and an existing account is
        /// found during the new-account flow. Only resetPopupFlag clears it. It is a plain field
        /// with no change notification, so the view has to read it after awaiting SignInAppleID or
        /// OpenIDLogin.
        /// </summary>
        public bool iosShouldshowAccountExistsPopup;

        string _title;
        /// <summary>
        /// Backs Iskanagawa. No other member of this class reads it.
        /// </summary>
        bool _Iskanagawa;

        /// <summary>
        /// Read by each of the three login commands when they run, not when they are created, so a
        /// later change still reaches the next navigation. Being protected, subclasses can set it
        /// without raising IsNewAccount's notification.
        /// </summary>
        protected bool _isNewAccount;
        /// <summary>
        /// Backing value for LoginType. It starts at 0, so the first assignment of 0 raises no
        /// change notification.
        /// </summary>
        protected int rg;
        /// <summary>
        /// These four fields cache the commands: each getter creates its command on first access
        /// and returns the same instance afterwards.
        /// </summary>
        protected MvxCommand _openMailAddressLoginCommand;
        protected MvxCommand _openLunaIDLoginCommand;
        protected MvxCommand _openUidLoginCommand;
        protected MvxCommand<string> _chooseLGCommand;

        private string _token;
        private string _tokenSecret;

        IAppleIDAuthService AppleIDAuthService { get; }

        public LoginCommonViewModel(
            IDataSyncService dataSyncService, 
            IScheduleService scheduleService, 
            ILGCodeService lGCodeService,
            IMvxMessenger messenger,
            IAppleIDAuthService appleIDAuthService = null) : base(dataSyncService, scheduleService, messenger)
        {
            // May be null when no Apple sign-in service is supplied; SignInAppleID then fails
            // inside its try block.
            AppleIDAuthService = appleIDAuthService;
        }

        /// <summary>
        /// No member of this class sets isIos back to false, so it stays true for the life of the
        /// instance.
        /// </summary>
        public void setIos() {
            isIos = true;
        }

        public void resetPopupFlag() {
            iosShouldshowAccountExistsPopup = false;
        }

        public override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// The navigation parameter is discarded and base.Prepare is not called, so nothing from
        /// the parameter reaches this view model.
        /// </summary>
        public override void Prepare(TParameter parameter)
        {
        }

        public override Task Initialize()
        {
            // Called before base initialization so the city list exists by the time the view can
            // run ChooseLGCommand.
            InitLGItemList();
            return base.Initialize();
        }

        /// <summary>
        /// Unlike Token and LoginType, Title and Iskanagawa raise a change notification on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public bool Iskanagawa
        {
            get => _Iskanagawa;
            set
            {
                _Iskanagawa = value;
                RaisePropertyChanged(() => Iskanagawa);
            }
        }

        public void InitLGItemList()
        {
            // Built only once per instance, so repeated Initialize calls keep the same list.
            if (LGItemList != null)
            {
                return;
            }
            LGItemList = new Dictionary<string, string>
                {
                    { "海南市", "30202" },
                };
        }

        public bool IsNewAccount
        {
            get => _isNewAccount;
            set
            {
                _isNewAccount = value;
                RaisePropertyChanged(() => IsNewAccount);
            }
        }

        /// <summary>
        /// Holds a LoginTypeEnum value as an int. OpenIDLogin sets it from its type argument and
        /// then compares it with LoginTypeEnum.Twitter to pick the close-page route.
        /// </summary>
        public int LoginType
        {
            get
            {
                return rg;
            }
            set
            {
                // Skips the change notification when the value is unchanged.
                if (rg == value)
                {
                    return;
                }

                rg = value;
                RaisePropertyChanged(() => LoginType);
            }
        }

        public ICommand OpenMailAddressLoginCommand
        {
            get
            {
                // The command is created once and reused, so it always reads the current
                // _isNewAccount value when run.
                _openMailAddressLoginCommand = _openMailAddressLoginCommand ?? new MvxCommand(() =>
                {
                    // Mvx.Resolve looks up the navigation service each time the command runs.
                    // Navigate's task is not awaited, so the command returns before navigation
                    // finishes.
                    Mvx.Resolve<IMvxNavigationService>().Navigate<WebLoginViewModel, WebLoginViewModel.WebLoginParam>(new WebLoginViewModel.WebLoginParam
                    {
                        isNewAccount = _isNewAccount,
                        loginType = (int)LoginTypeEnum.Mail
                    });
                    return;
                });
                return _openMailAddressLoginCommand;
            }
        }

        public ICommand OpenLunaIDLoginCommand
        {
            get
            {
                _openLunaIDLoginCommand = _openLunaIDLoginCommand ?? new MvxCommand(() =>
                {
                    // Same flow as the mail command, but with the Luna login type.
                    Mvx.Resolve<IMvxNavigationService>().Navigate<WebLoginViewModel, WebLoginViewModel.WebLoginParam>(new WebLoginViewModel.WebLoginParam
                    {
                        isNewAccount = _isNewAccount,
                        loginType = (int)LoginTypeEnum.Luna
                    });
                    return;
                });
                return _openLunaIDLoginCommand;
            }
        }

        public ICommand OpenUidLoginCommand
        {
            get
            {
                _openUidLoginCommand = _openUidLoginCommand ?? new MvxCommand(() =>
                {
                    // Same flow as the mail command, but with the Uid login type.
                    Mvx.Resolve<IMvxNavigationService>().Navigate<WebLoginViewModel, WebLoginViewModel.WebLoginParam>(new WebLoginViewModel.WebLoginParam
                    {
                        isNewAccount = _isNewAccount,
                        loginType = (int)LoginTypeEnum.Uid
                    });
                    return;
                });
                return _openUidLoginCommand;
            }
        }

        public ICommand ChooseLGCommand
        {
            get
            {
                // Only the code "30202" leads anywhere; any other code found in the list does
                // nothing. Example: "海南市" maps to "30202", so the setting is stored as the string
                // "True" and the web authentication page opens.
                _chooseLGCommand = _chooseLGCommand ?? new MvxCommand<string>((string cityName) =>
                {
                    // Throws KeyNotFoundException when the city name is not in LGItemList.
                    if (LGItemList[cityName].Equals("30202"))
                    {
                        // Stored as a string because the local settings store is read as strings
                        // elsewhere.
                        Settings.Local.Set<string>("SettingServiceKey_IsKaiNanShiIDLogin", (true.ToString()));
                        // Opens a fixed login URL. The setting written just before is what marks
                        // this sign-in as a municipal ID login.
                        Mvx.Resolve<IMvxNavigationService>().Navigate<WebAuthWebViewModel, WebAuthWebViewModel.WebAuthWebParam>(new WebAuthWebViewModel.WebAuthWebParam()
                        {
                            url = "https://www.service.example/KainanId/Login"
                        });
                    }
                    return;
                });
                return _chooseLGCommand;
            }
        }


        /// <summary>
        /// Token and TokenSecret skip the notification when the value is unchanged. OpenIDLogin
        /// sets them from the request before the server call, so they keep the request values even
        /// when sign-in fails.
        /// </summary>
        public string Token
        {
            get => _token;
            set
            {
                if (_token == value)
                    return;

                _token = value;
                RaisePropertyChanged(() => Token);
            }
        }

        public string TokenSecret
        {
            get => _tokenSecret;
            set
            {
                if (_tokenSecret == value)
                    return;

                _tokenSecret = value;
                RaisePropertyChanged(() => TokenSecret);
            }
        }

        /// <summary>
        /// Reads and writes go straight to _secretDataUtil with no change notification, so bindings
        /// to this property are not refreshed when it changes.
        /// </summary>
        public string AppleUserId
        {
            get => _secretDataUtil.Get("SecretData_AppleUserID");
            set
            {
                // Null removes the stored ID instead of storing an empty value.
                if (value == null)
                {
                    _secretDataUtil.Remove("SecretData_AppleUserID");
                }
                else
                {
                    _secretDataUtil.Set("SecretData_AppleUserID", value);
                }
            }
        }

        /// <summary>
        /// Returns false on cancellation or error; the exception message is shown to the user in a
        /// dialog.
        /// </summary>
        public async Task<bool> SignInAppleID(bool isForIos)
        {
            bool result = false;
            try
            {
                // When no Apple service was supplied, this line throws a NullReferenceException.
                // The catch below turns it into a dialog, and the method returns false.
                var account = await AppleIDAuthService.SignInAsync();
                // A null account skips the server sign-in: result stays false and no dialog is
                // shown.
                if (account != null)
                {
                    // The Apple user ID is saved before the server sign-in, so it stays stored
                    // even if the server rejects the sign-in.
                    AppleUserId = account.UserId;
                    LoginRequest loginRequest = new LoginRequest
                    {
                        Token = account.AuthorizationCode
                    };
                    // OpenIDLogin has no catch of its own, so an exception from the login service
                    // ends up in the catch below and its message is shown.
                    result = await OpenIDLogin(loginRequest, (int)LoginTypeEnum.Apple, isForIos);
                }
            }
            catch (Exception ex)
            {
                // Empty title and an empty callback: the dialog only shows the exception message.
                Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", ex.Message, () => { });
            }
            return result;
        }

        /// <summary>
        /// Returns true only when an existing user signs in and the forced sync succeeds; the
        /// registration paths always return false.
        /// </summary>
        public async Task<bool> OpenIDLogin(LoginRequest bodyRequest, int type, bool isForIos = false)
        {
            bool isSuccess = false;
            // IsConnecting stays true until every branch finishes; the finally clears it, also on
            // the early return below.
            IsConnecting = true;
            try
            {
                // These three assignments come before the server call, so the properties hold this
                // request's values whatever the result.
                Token = bodyRequest.Token;
                TokenSecret = bodyRequest.TokenSecret;
                LoginType = type;

                // 登録及び連携情報取得用にログイン方法を保持しておく
                Settings.Local.Set<string>("LoginType", EnumUtil<LoginTypeEnum>.DisplayName((LoginTypeEnum)LoginType));
                // Both keys get the same value, so later reads of OldLoginType see this sign-in
                // method.
                Settings.Local.Set<string>("OldLoginType", EnumUtil<LoginTypeEnum>.DisplayName((LoginTypeEnum)LoginType));

                // An exception here skips every branch below. The finally still clears
                // IsConnecting, and the exception reaches the caller.
                var result = await _loginService.OpenIDLoginAsync(bodyRequest, type);

                if (result.Status)
                {
                    // A successful status with no data falls through every branch: no navigation,
                    // no dialog, and the method returns false.
                    if (result.Data != null)
                    {
                        // Stored on the base view model. The registration screens below and the ID
                        // cooperation request depend on these values.
                        AccessTokenForWEB = result.Data.AccessTokenForWEB;
                        SessionIDForWEB = result.Data.SessionID;
                        AccessToken = result.Data.AccessToken;

                        // A user ID means the account already exists; without one the user is sent to
                        // registration.
                        if (result.Data.UserID != null)
                        {
                            // An existing account reached from the new-account flow is reported
                            // instead of being signed in.
                            if (Settings.Local.Get<bool>("IsFromNewAccountKey", false))
                            {
                                // With isForIos the view shows its own popup through the flag;
                                // otherwise the account-exists dialog view model is opened.
                                if (isForIos)
                                {
                                    iosShouldshowAccountExistsPopup = true;
                                }
                                else {
                                    Mvx.Resolve<IMvxNavigationService>().Navigate<AccountExistDialogViewModel>();
                                }
                            }
                            else 
                            {
                                // Marking the data as changed makes the forced sync below send local
                                // data as well.
                                DataSyncManager.GetInstance().IsDirty = true;

                                // 連携情報取得
                                IDCooperationRequest idRequest = new IDCooperationRequest()
                                {
                                    Token = AccessToken,
                                };
                                // Awaited before the sync so cooperation info is fetched first.
                                // Its result is not checked, so the sync runs even if this call
                                // fails.
                                await GetIDCooperationInfoList(idRequest);

                                // データ同期
                                HttpResultEnum syncCallResult = await DataSync(SyncTypeEnum.ForceSync);
                                // Only HttpResultEnum.OK counts as success. This is the only
                                // assignment that can make the method return true.
                                isSuccess = (syncCallResult == HttpResultEnum.OK);

                                if (!isSuccess)
                                {
                                    // The failed result's enum name is appended after a line
                                    // break, so the dialog shows which sync result occurred.
                                    Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "データ同期に失敗しました。\r\n" + syncCallResult.ToString(), () => { });
                                }
                                else
                                {
                                    // The main screen opens only after a successful forced sync.
                                    Mvx.Resolve<IMvxNavigationService>().Navigate<MainViewModel>();
                                }
                            }
                        }
                        else
                        {
                            // Twitter sign-ins without an account end on a close page with no
                            // registration.
                            if (LoginType == (int)LoginTypeEnum.Twitter)
                            {
                                Mvx.Resolve<IMvxNavigationService>().Navigate<LGWebViewModel, LGWebViewModel.LGWebParam>(new LGWebViewModel.LGWebParam
                                {
                                    url = "https://www.service.example/Error/TwitterRegisterClose",
                                    title = "ログイン",
                                    isNeedAsync = false,
                                    needMenu = false
                                });
                                // Returns false, since isSuccess is still unset on this path.
                                return isSuccess;
                            }
                        
                            // Defaults to false when the setting was never stored, which sends the
                            // user to the profile input screen below.
                            if (Settings.Local.Get<bool>("IsFromNewAccountKey", false))
                            {
                                // Codes starting with "14" use the web profile form unless
                                // KanagawaDisabled is set; otherwise data is saved directly.
                                if (!string.IsNullOrEmpty(NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode) &&
                                   NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode.StartsWith("14", System.StringComparison.OrdinalIgnoreCase) &&
                                   !SettingsManager.Settings.KanagawaDisabled)
                                {
                                    // The profile comes from a static field on
                                    // NewAccountLoginProfileViewModel, filled before this point by
                                    // the new-account flow.
                                    var newLoginProfile = NewAccountLoginProfileViewModel._newAccountLoginProfile;
                                    Mvx.Resolve<IMvxNavigationService>().Navigate<LoginProfileWebViewModel, LoginProfileWebViewModel.LoginProfileParam>(new LoginProfileWebViewModel.LoginProfileParam
                                    {
                                        name = newLoginProfile.Name,
                                        zipCode = newLoginProfile.ZipCode,
                                        gender = newLoginProfile.Sex,
                                        birthDayTime = newLoginProfile.BirthDayTime,
                                        address = newLoginProfile.Address,
                                        mailAddress = newLoginProfile.MailAddress,
                                        accessTokenForWEB = AccessTokenForWEB,
                                        sessionIDForWEB = SessionIDForWEB
                                    });
                                }
                                // 登録処理に失敗した場合
                                else if (!await SaveDataAsync())
                                {
                                    // When SaveDataAsync returns true, no navigation or dialog
                                    // happens here, and the method still returns false.
                                    Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "登録に失敗しました。\r\n", () => { });
                                }
                            }
                            else
                            {
                                // The profile screen gets the web access token and session ID just
                                // returned by the server.
                                Mvx.Resolve<IMvxNavigationService>().Navigate<NewAccountLoginProfileViewModel, NewAccountLoginProfileViewModel.NewAccountLoginProfileParam>(new NewAccountLoginProfileViewModel.NewAccountLoginProfileParam
                                {
                                    accessTokenForWEB = AccessTokenForWEB,
                                    sessionIDForWEB = SessionIDForWEB
                                });
                            }
                        }
                    }
                }
                else
                {
                    // The server's message follows the fixed text after a line break.
                    Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "ログインに失敗しました。\r\n" + result.Message, () => { });
                }
            }
            finally
            {
                IsConnecting = false;
            }
            return isSuccess;
        }

        /// <summary>
        /// Opens a bundled local HTML page instead of a remote URL, with the menu hidden.
        /// </summary>
        public void GoToFAQView()
        {
            Mvx.Resolve<IMvxNavigationService>().Navigate<LocalContentWebViewModel, LocalContentWebViewModel.LocalContentWebParam>(new LocalContentWebViewModel.LocalContentWebParam
            {
                filePath = "page-faq.html",
                title = "よくある質問",
                needMenu = false,
                isLocalContents = true
            });
        }

    }
}
