/*
 * Links the current session to an external login from the backup-settings screen. Three commands
 * open `IDLinkWebViewModel` with different login types. Apple sign-in runs in place through
 * `SignInAppleID`, which stores the user ID and passes the authorization code to `IDCooperation`.
 * `IDCooperation` calls the data-sync service with the base class's access token and web session
 * ID. On success it records the new login type, removes the guest key and marks the guest message
 * as shown. On failure it branches on the service message: an unavailable ID either opens
 * `AccountExistDialogViewModel` or, for iOS callers, sets a flag.
 */
namespace GarviDor.Core.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Acr.Settings;
    using GarviDor.Core.Enums;
    using GarviDor.Core.Http;
    using GarviDor.Core.Services;
    using GarviDor.Core.Services.Interfaces;
    using GarviDor.Core.Utils;
    using GarviDor.Core.Views;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform;
    using MvvmCross.Plugins.Messenger;

    public class GuestBackupViewModel : BaseDataSyncViewModel
    {
        public bool IsSendGA = false;
        private string _title= null;

        /// <summary>
        /// This is set only through `setIos`. `IDCooperation` and `SignInAppleID` take their own
        /// `isIos` parameter instead of reading this field.
        /// </summary>
        public bool isIos = false;

        /// <summary>
        /// Raises no property change, so callers have to read it after `IDCooperation` returns and
        /// then clear it with `resetPopupFlag`.
        /// </summary>
        public bool iosShouldshowAccountExistsPopup = false;
        /// <summary>
        /// An optional constructor dependency. `SignInAppleID` dereferences it inside its try
        /// block, so a null service ends in the catch and is shown as a dialog.
        /// </summary>
        private IAppleIDAuthService AppleIDAuthService { get; set; }

        public GuestBackupViewModel(
            IDataSyncService dataSyncService,
            IScheduleService scheduleService,
            IMvxMessenger messenger,
            IAppleIDAuthService appleIDAuthService = null
        ) : base(dataSyncService, scheduleService, messenger)
        {
            this.AppleIDAuthService = appleIDAuthService;
        }

        public void setIos() { isIos = true; }

        public void resetPopupFlag()
        {
            iosShouldshowAccountExistsPopup = false;
        }

        public void Init(string title = null, bool isSendGA = false)
        { 
            Title = title;
            IsSendGA = isSendGA;
        }

        public string Title
        {
            get { return _title;}
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public bool IsGuestAccount
        {
            // Compares the stored login type with the display name of the Guest value, so it is
            // false when no login type has been stored.
            get { return LoginType == EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Guest); }
        }

        public string LoginType
        {
            get
            {
                // Returns null when nothing is stored. `IDCooperation` writes this key after a
                // successful link.
                return Settings.Local.Get<string>("LoginType", null);
            }
        }

        public bool ShouldHideUIDButton
        {
            get {
                // `&&` binds tighter than `||`. With the backup-settings title, the button hides
                // when new-account UID is disabled; with any other title, including null, it hides
                // when login-account UID is disabled.
                return Title == "バックアップ設定" && !SettingsManager.Settings.NewAccountUIDEnabled ||
                    (Title != "バックアップ設定" && !SettingsManager.Settings.LoginAccountUIDEnabled);
            }
        }

        public string AppleUserId
        {
            get
            {
                // Kept in the secret-data store rather than plain settings. Assigning null removes
                // the entry instead of storing a null.
                return this._secretDataUtil.Get("SecretData_AppleUserID");
            }
            set
            {
                if (value == null)
                {
                    this._secretDataUtil.Remove("SecretData_AppleUserID");
                    return;
                }
                this._secretDataUtil.Set("SecretData_AppleUserID", value);
            }
        }


        #region Private Methods

        /// <summary>
        /// よくある質問ページへ遷移
        /// </summary>
        public void GoToFAQView()
        {
            ShowViewModel<LocalContentWebViewModel>(new
                { filePath = "page-faq.html", title = "よくある質問", 
                    shouldRemoveParameter = false, isFloatButtonVisiable = false, isFloatButtonTopVisiable = true });
        }

        /// <summary>
        /// アカウント連携
        /// </summary>
        public async Task<bool> IDCooperation(IDCooperationRequest bodyRequest, LoginTypeEnum type, bool isIos = false)
        {
            bool isSuccess = false;
            // Set before the network call and cleared again after both the success and failure
            // branches.
            IsConnecting = true;

            // `result.Status` selects the branch, and `result.Message` carries the failure reason
            // that is compared or shown below.
            var result = await _dataSyncService.IDCooperationAsync(bodyRequest, type, this.AccessToken, this.SessionIDForWEB);

            if (result.Status)
            {
                isSuccess = true;
                IsConnecting = false;
                Settings.Local.Set("LoginType", EnumUtil<LoginTypeEnum>.DisplayName(type));
                // `LoginType` and `OldLoginType` receive the same display name here.
                Settings.Local.Set<string>("OldLoginType", GarviDor.Core.Enums.EnumUtil<GarviDor.Core.Enums.LoginTypeEnum>.DisplayName(type));

                // iOS callers skip navigation to the main screen and act on the returned bool
                // instead.
                if (!isIos)
                {
                    ShowViewModel<MainViewModel>();
                }

                // ゲストログインのゲストIDを削除
                Settings.Local.Remove("CreateGuest_GuestKey");

                // ゲストログインの初回表示メッセージ_はすでに表示した
                Settings.Local.Set("IsGuestMessageShowedKey", true);
            } else
            {
                // The message `UnavailableID` means the ID is already registered. The
                // account-exists dialog opens with `isFromIDCooperation` true, which fixes its
                // title and hides its message.
                if (result.Message.Equals("UnavailableID"))
                {
                    if (isIos)
                    {
                        iosShouldshowAccountExistsPopup = true;
                    }
                    else
                    {
                        // アカウント存在エラー
                        ShowViewModel<AccountExistDialogViewModel> (new { isFromIDCooperation = true });
                    }
                } else
                {
                    // ダイアログ表示
                    Mvx.Resolve<IDialogUtil>().ShowCompleteDialog( 
                        "", 
                        "アカウント連携失敗しました。\r\n" + result.Message, () =>
                        {
                        // 　OK押下
                        });
                }
            }

            IsConnecting = false;

            return isSuccess;
        }

        #region Account Cooperation Button Command

        /// <summary>
        /// Luna IDアカウント連携の画面へ
        /// </summary>
        private ICommand _openLunaIDCooperation;

        public ICommand OpenLunaIDCooperation
        {
            get
            {
                // Each link command opens the same web login view, passing its login type as an
                // int and `isFromCooperationPage` as true.
                _openLunaIDCooperation = _openLunaIDCooperation ?? new MvxCommand(() =>
                    {
                        ShowViewModel<IDLinkWebViewModel>(new
                            { loginType = (int)LoginTypeEnum.LunaID, isFromCooperationPage = true });
                    });

                return _openLunaIDCooperation;
            }
        }

        /// <summary>
        /// Mail Addressアカウント連携の画面へ
        /// </summary>
        private ICommand _openMailAddressCooperation;

        public ICommand OpenMailAddressCooperation
        {
            get
            {
                _openMailAddressCooperation = _openMailAddressCooperation ?? new MvxCommand(() =>
                    {
                        ShowViewModel<IDLinkWebViewModel>(new
                            { loginType = (int)LoginTypeEnum.MailAddress, isFromCooperationPage = true });
                    });
                return _openMailAddressCooperation;
            }
        }

        /// <summary>
        /// UIDアカウント連携の画面へ
        /// </summary>
        private ICommand _openUidCooperation;

        public ICommand OpenUidCooperation
        {
            get
            {
                _openUidCooperation = _openUidCooperation ?? new MvxCommand(() =>
                    {
                        ShowViewModel<IDLinkWebViewModel>(new { loginType = (int)LoginTypeEnum.UID, isFromCooperationPage = true });
                    });
                return _openUidCooperation;
            }
        }
        #endregion

        public void ShowAccountExistDialog()
        {
            // Performs the same navigation as the non-iOS `UnavailableID` branch of
            // `IDCooperation`.
            ShowViewModel<AccountExistDialogViewModel>(new { isFromIDCooperation = true });
        }

        public async Task<bool> SignInAppleID(bool isIos = false)
        {
            bool result = false;
            try
            {
                // A null account without an exception leaves the result false and shows nothing.
                var account = await this.AppleIDAuthService.SignInAsync();

                if (account != null)
                {
                    // The Apple user ID is stored before cooperation runs, so it remains stored
                    // even if `IDCooperation` then fails.
                    this.AppleUserId = account.UserId;
                    var bodyRequest = new IDCooperationRequest
                    {
                        Token = account.AuthorizationCode
                    };
                    // Only the authorization code is sent, as the request token.
                    result = await this.IDCooperation(bodyRequest, LoginTypeEnum.Apple, isIos);
                }
            } catch (Exception ex)
            {
                // Any exception from sign-in or from cooperation is shown with its message, and
                // the method returns false because `result` is assigned only after a completed
                // call.
                Mvx.Resolve<IDialogUtil>().ShowConfirmDialog( "", ex.Message, () =>
                {
                    //OKが押された場合の処理
                });
            }
            return result;
        }

        #endregion

        public class PageParam
        {
            public PageParam(string title)
            {
                this.title = title;
            }

            public string title { get; set; }
        }
    }

}
