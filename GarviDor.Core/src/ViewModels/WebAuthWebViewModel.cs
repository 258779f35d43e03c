/*
 * Drives the web login page for the city ID provider and completes the login afterwards. Init
 * stores the URL and gives it a title only when it matches the city ID login address.
 * LoginDataSync exchanges the web session ID and web access token for app tokens and records the
 * login type. It then marks data dirty, forces a full sync and opens the main screen on success;
 * otherwise it shows a dialog and closes. ShowProfileLoginView instead records the login type and
 * hands the web credentials to the profile screen.
 */
using System;
using System.Threading.Tasks;
using Acr.Settings;
using GarviDor.Core.Enums;
using GarviDor.Core.Manager;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels
{
    public class WebAuthWebViewModel: BaseValsatoViewModel
    {
        private string _url;
        public string WebAuthWebViewTitle;

        public WebAuthWebViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger, IGAForWebViewService gAForWebViewService) : base(dataSyncService, scheduleService, messenger,
            gAForWebViewService)
        {
        }
        
        public void Init(string url)
        {
            _url = url;
            // The match ignores case, so an address differing only in letter case still gets the
            // city ID title; every other URL gets an empty title.
            if (url.Equals("https://www.portal.example/TelbedexId/Login", StringComparison.OrdinalIgnoreCase))
            {
                WebAuthWebViewTitle = "サンプル市IDログイン";
            }
            else
            {
                WebAuthWebViewTitle = "";
            }

        }

        public string Url
        {
            get => _url;
            set
            {
                if (_url == value)
                    return;
                _url = value;
                RaisePropertyChanged(() => Url);
            }
        }
        public void ShowProfileLoginView(string sessionid, string accessTokenForWeb, bool isForIOS =false)
        {
            // Both the current and the previous login type keys are set to TelbedexId before the
            // profile screen opens.
            Settings.Local.Set(ValsatoDefine.SettingServiceKey_LoginType, EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.TelbedexId));
            Settings.Local.Set(ValsatoDefine.SettingServiceKey_OldLoginType, EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.TelbedexId));
            ShowViewModel<NewAccountLoginProfileViewModel>(new {sessionIDForWEB = sessionid,accessTokenForWEB = accessTokenForWeb});
        }
        
        public async Task<bool> LoginDataSync(string sessionID, string accessTokenForWeb)
        {
            bool isSuccess = false;
            IsConnecting = true;
            var response =  await _dataSyncService.LoginAsync(sessionID, accessTokenForWeb);
            // Success is judged by a non-empty access token in the response data, not by a status
            // flag.
            if (!string.IsNullOrEmpty(response.Data.AccessToken))
            {
                Settings.Local.Set(ValsatoDefine.SettingServiceKey_LoginType, EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.TelbedexId));
                Settings.Local.Set(ValsatoDefine.SettingServiceKey_OldLoginType, EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.TelbedexId));
                AccessToken = response.Data.AccessToken;
                AccessTokenForWEB = response.Data.AccessTokenForWEB;
                SessionIDForWEB = response.Data.SessionID;
                // Setting IsDirty before the forced sync marks local data for the sync that
                // follows.
                DataSyncManager.GetInstance().IsDirty = true;
                var result = await DataSync(SyncTypeEnum.ForceSync);
                // Only an OK result counts as success; any other HttpResultEnum value leads to the
                // failure dialog.
                isSuccess = result == HttpResultEnum.OK;
                if (isSuccess)
                {
                    ShowViewModel<MainViewModel>();
                    IsConnecting = false;
                    return isSuccess;
                }
                // The result enum value is appended to the message, and this view closes only
                // after the user dismisses the dialog.
                Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "データ同期に失敗しました。\r\n" + result,
                    action: () => { this.Close(this); });
                IsConnecting = false;
                return isSuccess;
            }

            // With no access token the view closes right away, returns false and shows no message.
            IsConnecting = false;
            this.Close(this);
            return isSuccess;
        }


        /// <summary>
        /// The lowercase url property matches the url parameter of Init.
        /// </summary>
        public class WebAuthWebParam
        {
            public string url { get; set; }
        }
    }
}
