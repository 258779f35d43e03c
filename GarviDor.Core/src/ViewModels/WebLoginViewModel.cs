/*
 * Drives the web login and registration screen. Init records whether this is a new account, sets
 * the login type, and picks the title; Start loads genre data from the LG code service. WebViewUrl
 * picks the page to load from the login type, the new-account flag and the pending profile's
 * LGCode. LoginDataSync handles the web login result: it either opens the account-exists flow, or
 * logs in, forces a sync, stores the login type settings and moves on. The remaining methods
 * continue registration, open native login, or start guest-account creation through the base
 * class.
 */
using Acr.Settings;
using GarviDor.Core.Api;
using GarviDor.Core.Enums;
using GarviDor.Core.Http;
using GarviDor.Core.Manager;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace GarviDor.Core.ViewModels
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using GarviDor.Core.Manager;
    using GarviDor.Core.Models.Entity;
    using GarviDor.Core.Services;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Plugins.Messenger;
    public class WebLoginViewModel : BaseValsatoViewModel
    {
        /// <summary>
        /// Set once in the constructor and used by Start to load genre data.
        /// </summary>
        protected ILGCodeService _lGCodeService;

        /// <summary>
        /// Stored as an int and cast to LoginTypeEnum wherever it is compared or saved.
        /// </summary>
        public int LoginType;
        public String WebLoginViewTitle;
        public Boolean _isNewAccount;
        /// <summary>
        /// isIos is set only by setIos. The popup flag is raised by LoginDataSync and cleared by
        /// resetPopupFlag.
        /// </summary>
        public Boolean isIos;
        public Boolean iosShouldshowAccountExistsPopup;

        private List<GenreInfo> _genreInfo;

        public WebLoginViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger, IGAForWebViewService gAForWebViewService, ILGCodeService lGCodeService)
            : base(dataSyncService, scheduleService, messenger, gAForWebViewService)
        {
            _lGCodeService = lGCodeService;
        }

        /// <summary>
        /// The title falls back to the third option for any login type other than UID or MailAddress.
        /// </summary>
        public void Init(bool isNewAccount, int loginType)
        {
            _isNewAccount = isNewAccount;
            LoginType = loginType;
            if (loginType == (int)LoginTypeEnum.UID)
            {
                WebLoginViewTitle = "uID  登録";
            }
            else if (loginType == (int)LoginTypeEnum.MailAddress)
            {
                WebLoginViewTitle = "メールアドレスの登録";
            }
            else
            {
                WebLoginViewTitle = "ルナルナ ID";
            }
        }

        public override void Start()
        {
            base.Start();
            // GenreInfo stays null until Start has run.
            _genreInfo = _lGCodeService.FindAllGenreInfo();
        }

        public void setIos()
        {
            isIos = true;
        }

        public void resetPopupFlag()
        {
            iosShouldshowAccountExistsPopup = false;
        }

        public List<GenreInfo> GenreInfo
        {
            get { return _genreInfo; }
            // The setter raises no change notification, so bindings do not see later replacements.
            set
            {
                if (_genreInfo == value) return;
                _genreInfo = value;
            }
        }

        public String WebViewUrl()
        {
            // Login types other than MailAddress always get the external authentication URL,
            // whatever _isNewAccount is.
            if (LoginType == (int)LoginTypeEnum.MailAddress)
            {
                if (_isNewAccount)
                {
                    //メール新規登録の際は、solLGCodeとhasNextの分岐処理を行う。
                    //sol専用情報を持たないのに、hasNextを持たせると新規スキップが不可能となる。
                    if (NewAccountLoginProfileViewModel._newAccountLoginProfile != null &&
                        (!String.IsNullOrEmpty(NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode) &&
                        (NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode.StartsWith("14", StringComparison.OrdinalIgnoreCase))))
                    {
                        //新規アカウント
                        return "https://www.handbook-service.example/OriginalId/Register?hasNext=True";
                    }
                    else
                    {
                        //新規アカウント
                        return "https://www.handbook-service.example/OriginalId/Register";
                    }
                }
                else
                {
                    return "https://www.handbook-service.example/OriginalId/Login";
                }
            }
            else
            {
                return "https://auth.lnln.jp/web/authenticate?response_type=code&scope=LNLNLINK&client_id=YOUR_CLIENT_ID&provider_type=5";
            }
        }

        public async Task<bool> LoginDataSync(string sessionID, string accessTokenForWeb, String mainViewOrProfileFinishView, Boolean isForIos = false)
        {
            // Stays false on every path except a sync that returns OK.
            bool isSuccess = false;
            IsConnecting = true;

            // When this setting is true, no login request is sent, and the method ends with false
            // after opening the screens below.
            if (Settings.Local.Get("IsFromNewAccountKey", false))
            {
                // The native login screen is opened first in both cases; the dialog, or the iOS
                // flag, then follows it.
                ShowViewModel<LoginNewAccountViewModel>(new { title = "バックアップ設定" });
                if (isForIos)
                {
                    //return to webview do nothing 
                    iosShouldshowAccountExistsPopup = true;
                }
                else
                {
                    ShowViewModel<AccountExistDialogViewModel>();
                }
            }
            else
            {
                // The response's Data is read without a null check; only the token's emptiness is
                // tested.
                var loginResponse = await _dataSyncService.LoginAsync(sessionID, accessTokenForWeb);
                if (!string.IsNullOrEmpty(loginResponse.Data.AccessToken))
                {
                    AccessToken = loginResponse.Data.AccessToken;
                    // The shared manager is marked dirty before the forced sync, just as
                    // LoginProfileWebViewModel does in its DataSync override.
                    DataSyncManager.GetInstance().IsDirty = true;
                    var result = await DataSync(SyncTypeEnum.ForceSync);
                    isSuccess = (result == HttpResultEnum.OK);
                    if (isSuccess)
                    {
                        //ログイン方法(未ログイン時の表示で使用
                        Settings.Local.Set("LoginType", EnumUtil<LoginTypeEnum>.DisplayName((LoginTypeEnum)LoginType));
                        Settings.Local.Set("OldLoginType", EnumUtil<LoginTypeEnum>.DisplayName((LoginTypeEnum)LoginType));
                        // The comparison is exact and case-sensitive, so any other value such as
                        // "mainView" opens the main view; the argument must be non-null.
                        if (mainViewOrProfileFinishView.Equals("loginProfileFinishView"))
                        {
                            // This checks the stored LGCode setting, not the pending profile's
                            // LGCode that WebViewUrl checks, so the two checks can disagree.
                            var lgCode = Settings.Local.Get<string>("LGCode", null);
                            if (!string.IsNullOrEmpty(lgCode) &&
                                lgCode.StartsWith("14", StringComparison.OrdinalIgnoreCase))
                            {
                                ShowViewModel<LoginProfileFinishViewModel>(new { titleMsg = "マイME-BYO登録完了" });
                            }
                            else
                            {
                                ShowViewModel<LoginProfileFinishViewModel>(new { titleMsg = "プロフィール登録完了" });
                            }
                        }
                        else
                        {
                            ShowViewModel<MainViewModel>();
                        }
                        IsConnecting = false;
                        return isSuccess;
                    }
                    else
                    {
                        // The dialog shows the sync result's enum name. Close runs only once the
                        // user confirms, while IsConnecting is cleared straight away.
                        Mvx.Resolve<IDialogUtil>()
                        .ShowConfirmDialog("", "データ同期に失敗しました。\r\n" + result.ToString(),
                        new Action(() =>
                        {
                            Close(this);
                        }));
                        IsConnecting = false;
                        return isSuccess;
                    }
                }
                // Reached when the login token is empty: the busy flag is cleared and the screen
                // closes without a dialog.
                IsConnecting = false;
                Close(this);
                return isSuccess;
            }
            // Reached only from the new-account-flag branch, after its navigation.
            IsConnecting = false;
            return isSuccess;
        }

        public async Task GotoNativeMainViewAsync()
        {
            IsConnecting = true;
            // The login type settings are written before the branch, so they are kept even when
            // saving fails.
            Settings.Local.Set("LoginType", EnumUtil<LoginTypeEnum>.DisplayName((LoginTypeEnum)LoginType));
            Settings.Local.Set("OldLoginType", EnumUtil<LoginTypeEnum>.DisplayName((LoginTypeEnum)LoginType));

            // _newAccountLoginProfile must be non-null here, because it is dereferenced without
            // the null check that WebViewUrl makes.
            if (!String.IsNullOrEmpty(NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode) &&
                (NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode.StartsWith("14", StringComparison.OrdinalIgnoreCase)))
            {
                // The anonymous object's names match LoginProfileWebViewModel.Init's parameters,
                // and the web session values come from this view model's base properties.
                ShowViewModel<LoginProfileWebViewModel>(new
                {
                    name = NewAccountLoginProfileViewModel._newAccountLoginProfile.Name,
                    zipCode = NewAccountLoginProfileViewModel._newAccountLoginProfile.ZipCode,
                    gender = NewAccountLoginProfileViewModel._newAccountLoginProfile.Sex,
                    birthDayTime = NewAccountLoginProfileViewModel._newAccountLoginProfile.BirthDayTime,
                    address = NewAccountLoginProfileViewModel._newAccountLoginProfile.Address,
                    mailAddress = NewAccountLoginProfileViewModel._newAccountLoginProfile.MailAddress,
                    accessTokenForWEB = AccessTokenForWEB,
                    sessionIDForWEB = SessionIDForWEB
                });
            }
            else
            {
                // Only profiles without the "14" prefix are saved here; a false result shows a
                // failure dialog whose action does nothing.
                var result = await SaveDataAsync();
                if (!result)
                {
                    Mvx.Resolve<IDialogUtil>()
                    .ShowConfirmDialog("", "登録に失敗しました。\r\n",
                    new Action(() =>
                    {
                    }));
                    // IsConnecting is reset on this path and, at the end, on the other branches as well.
                    IsConnecting = false;
                    return;
                }
            }
            IsConnecting = false;
        }

        /// <summary>
        /// Sets IsConnecting and awaits the base guest login with false; this method never clears
        /// the flag itself.
        /// </summary>
        public async Task CreateGuestAccountAsync()
        {
            IsConnecting = true;
            await GuestAccountLogin(false);
        }

        /// <summary>
        /// Same as CreateGuestAccountAsync, but passes true to the base guest login.
        /// </summary>
        public async Task ExistAccountCreateGuestAccountAsync()
        {
            IsConnecting = true;
            await GuestAccountLogin(true);
        }

        public void GotoNativeLogin()
        {
            ShowViewModel<LoginNewAccountViewModel>(new { title = "バックアップ設定" });
        }

        /// <summary>
        /// Saves the login type settings before leaving, so they are stored even if registration is
        /// never finished.
        /// </summary>
        public void GotoNativeRegisterView()
        {
            //ログイン方法(未ログイン時の表示で使用
            Settings.Local.Set("LoginType", EnumUtil<LoginTypeEnum>.DisplayName((LoginTypeEnum)LoginType));
            Settings.Local.Set("OldLoginType", EnumUtil<LoginTypeEnum>.DisplayName((LoginTypeEnum)LoginType));

            // Passes the base web session ID and token on to the profile entry screen.
            ShowViewModel<NewAccountLoginProfileViewModel>(new { sessionIDForWEB = this.SessionIDForWEB, accessTokenForWEB = this.AccessTokenForWEB });
        }


        /// <summary>
        /// Navigation parameters; the names are Init's parameter names.
        /// </summary>
        public class WebLoginParam
        {
            /// <summary>
            /// isNewAccount and loginType map onto Init's two parameters.
            /// </summary>
            public bool isNewAccount { get; set; }
            public int loginType { get; set; }
        }
    }
}
