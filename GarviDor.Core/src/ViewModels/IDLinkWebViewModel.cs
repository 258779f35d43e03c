/*
 * Sets up a web view for linking an external ID. Init maps the numeric loginType to a screen title
 * and a start URL, and the Goto methods leave the web view for native screens. Login types other
 * than 3, 5, 6 and 7 leave the title and URL null. GotonativeCoopetation opens either the guest
 * backup screen or the account-linking settings screen, depending on the stored login type.
 */
using Acr.Settings;
using GarviDor.Core.Enums;
using GarviDor.Core.Services;
using GarviDor.Core.Views.Params;
using MvvmCross.Plugins.Messenger;

namespace GarviDor.Core.ViewModels
{
    public class IDLinkWebViewModel : BaseValsatoViewModel
    {
        /// <summary>
        /// These are public fields rather than properties, so assigning them raises no change
        /// notification; the view must read them after Init.
        /// </summary>
        public int LoginType;
        public string WebLoginViewTitle;
        public string WebViewUrl;

        public IDLinkWebViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService,
            IMvxMessenger messenger, IGAForWebViewService gAForWebViewService) : base(dataSyncService, scheduleService,
            messenger, gAForWebViewService)
        {
        }

        public void Init(int loginType)
        {
            LoginType = loginType;

            if (loginType == 3)
            {
                WebLoginViewTitle = "uID  登録";
                WebViewUrl = "https://www.portal.example/login/UidCooperationForApp";
            }
            else if (loginType ==5)
            {
                WebLoginViewTitle = "メールアドレスの登録";
                WebViewUrl = "https://www.portal.example/OriginalId/Register?isIDCooperation=true";
            }
            else if(loginType ==6)
            {
                WebLoginViewTitle = "ルナルナ ID";
                WebViewUrl =
                    "https://auth.lnln.jp/web/authenticate?response_type=code&scope=LNLNLINK&client_id=YOUR_CLIENT_ID&provider_type=5&state=isidcooperation=True";
            }
            else if (loginType ==7)
            {
                WebLoginViewTitle = "サンプル市IDログイン";
                WebViewUrl = "https://www.portal.example/TelbedexId/Login?isidcooperation=true";
            }
        }
        
        public void GotonativeCoopetation()
        {
            // The stored setting holds the enum's display name, so it is compared against Guest's
            // display name. A missing setting (null) takes the else branch.
            if (Settings.Local.Get<string>(ValsatoDefine.SettingServiceKey_LoginType, null) == EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Guest))
            {
                ShowViewModel<GuestBackupViewModel>(new {title = "バックアップ設定"});
            }
            else
            {
                ShowViewModel<IDLinkSettingViewModel>(new {title = "アカウント連携"});
                
            }
        }

        public void GotoNativeLogin()
        {
            // Opens the new account login screen with the backup settings title.
            ShowViewModel<LoginNewAccountViewModel>(new {title = "バックアップ設定"});
        }

        public void GotoMainView()
        {
            ShowViewModel<MainViewModel>();
        }
    }
}
