/*
 * Backs the account-linking settings screen. It links or unlinks external login IDs with the
 * server and opens web views for the ID providers. IDCooperation sends a link request with the
 * access token and web session ID for a given login type, and on failure shows a dialog that
 * treats the "UnavailableID" message specially. SignInAppleID runs the Apple sign-in service,
 * keeps the returned user ID in secret storage, and passes the authorization code to
 * IDCooperation. The Open methods navigate to IDLinkWebViewModel with a numeric loginType, which
 * that view model maps to a title and a start URL.
 */
using System;
using System.Threading.Tasks;
using Acr.Settings;
using GarviDor.Core.Enums;
using GarviDor.Core.Http;
using GarviDor.Core.Services;
using GarviDor.Core.Services.Interfaces;
using GarviDor.Core.Utils;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
namespace GarviDor.Core.ViewModels
{
    public class IDLinkSettingViewModel : BaseDataSyncViewModel
    {
        private string _title;
        /// <summary>
        /// Null when the constructor receives no service. SignInAppleID then throws inside its try
        /// block, and the exception message is shown in a dialog.
        /// </summary>
        IAppleIDAuthService AppleIDAuthService { get; }

        public IDLinkSettingViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger,
            IAppleIDAuthService appleIDAuthService = null)
            : base(dataSyncService, scheduleService, messenger)
        {
            AppleIDAuthService = appleIDAuthService;
        }
        public void Init(string title = null)
        {
            Title = title;
        }
        public string Title
        {
            get => _title;
            set
            {
                // Unlike the other view models' setters, this one notifies on every assignment,
                // even when the value is unchanged.
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }
        public string AppleUserId
        {
            // Has no backing field. Reads and writes go straight to secret storage, and assigning
            // null removes the entry instead of storing null.
            get => _secretDataUtil.Get(ValsatoDefine.SecretData_AppleUserID);
            set
            {
                if (value == null)
                {
                    _secretDataUtil.Remove(ValsatoDefine.SecretData_AppleUserID);
                }
                else
                {
                    _secretDataUtil.Set(ValsatoDefine.SecretData_AppleUserID, value);
                }
            }
        }

        /// <summary>
        /// Returns null when no login type has been saved in local settings.
        /// </summary>
        public string LoginType => Settings.Local.Get<string>(ValsatoDefine.SettingServiceKey_LoginType, null);

        public void GoToFAQView()
        {
            // MvvmCross passes the anonymous object's property names to the matching Init
            // parameters of LocalContentWebViewModel.
            ShowViewModel<LocalContentWebViewModel>(new {filePath = "page-faq.html", title = "よくある質問", isHiddenNativeHeader = false, showCloseButton = false, isShowProgressIndicator = true});
        }
        public async Task<bool> IDCooperation(IDCooperationRequest bodyRequest, LoginTypeEnum type)
        {
            bool isSuccess = false;
            IsConnecting = true;
            var response = await _dataSyncService.IDCooperationAsync(bodyRequest, type, AccessToken, SessionIDForWEB);
            if (response.Status)
            {
                isSuccess = true;
            }
            else
            {
                // An exact, case-sensitive match on the server message picks the "account already
                // in use" dialog; any other message is appended to a generic failure text.
                if (response.Message.Equals("UnavailableID"))
                {
                    Mvx.Resolve<IDialogUtil>().ShowCompleteDialog("", "既に利用中のアカウントのため、連携することができませんでした。\n別のアカウントで連携いただきますようお願いいたします。", () => { });

                }
                else
                {
                    Mvx.Resolve<IDialogUtil>().ShowCompleteDialog("", "アカウント連携失敗しました。\r\n" + response.Message, () => { });
                }
            }

            IsConnecting = false;
            return isSuccess;
        }

        /// <summary>
        /// Unlike IDCooperation, this does not toggle IsConnecting, and it reports failure with a
        /// confirm dialog rather than a complete dialog.
        /// </summary>
        public async Task<bool> IDCooperationDelete(LoginTypeEnum type)
        {
            bool isSuccess = false;
            var response =await _dataSyncService.IDCooperationDeleteAsync(type,AccessToken);
            if (response.Status)
            {
                isSuccess = true;
            }
            else
            {
                Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "アカウント連携解除に失敗しました。\r\n" + response.Message, () => { });
            }

            return isSuccess;
        }

        public void OpenLunaIDCooperation()
        {
            // Numbers handled by IDLinkWebViewModel.Init: 6 is the LunaLuna ID page, 5 mail
            // address registration, 3 uID and 7 the city ID login.
            ShowViewModel<IDLinkWebViewModel>(new {loginType = 6, isIDCooperation = true});
        }

        public void OpenMailAddressCooperation()
        {
            ShowViewModel<IDLinkWebViewModel>(new {loginType = 5, isIDCooperation = true});
            
        }
        
        public void OpenUidCooperation()
        {
            ShowViewModel<IDLinkWebViewModel>(new {loginType = 3, isIDCooperation = true});
        }

        public void OpenTelbedexCooperation()
        {
            ShowViewModel<IDLinkWebViewModel>(new {loginType = 7, isIDCooperation = true});
        }
        
        /// <summary>
        /// True only when both uID and LGID login are disabled in the settings; if either one is
        /// enabled, the options stay visible.
        /// </summary>
        public bool ShouldHideUidAndLGCooperation => !SettingsManager.Settings.LoginAccountUIDEnabled &&
                                                     !SettingsManager.Settings.LoginAccountLGIDEnabled; 
        
        public async Task<bool> SignInAppleID()
        {
            var isSuccess = false;
            try
            {
                var account = await AppleIDAuthService.SignInAsync();
                // A null account skips linking and returns false without showing any dialog.
                if (account != null)
                {
                    // The Apple user ID is saved before the server call, so it remains stored even
                    // if the linking then fails.
                    AppleUserId = account.UserId;
                    IDCooperationRequest requestBody = new IDCooperationRequest()
                    {
                        Token = account.AuthorizationCode,
                    };
                    isSuccess = await IDCooperation(requestBody, LoginTypeEnum.Apple);
                }
            }
            catch (Exception e)
            {
                Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", e.Message,
                    action: () => { });
            }

            return isSuccess;
        }

        /// <summary>
        /// The lowercase property name matches the title parameter of Init.
        /// </summary>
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
