/*
 * Backs a general web-page screen. Init takes the URL, title and flags from navigation; Url and
 * Title raise change notifications, while the other flags are plain fields. Its commands and
 * methods lead on to the login-confirmation, main, native-login, guest-backup or account-link
 * screens. GotoIDLinkSettingView picks between the last two from the stored "LoginType" setting.
 * The nested parameter classes hold the same values for typed navigation.
 */
using Acr.Settings;
using GarviDor.Core.Api;
using GarviDor.Core.Enums;
using GarviDor.Core.Http;
using GarviDor.Core.Manager;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using System;
using System.Windows.Input;

namespace GarviDor.Core.ViewModels
{
    public class LGWebViewModel : BaseValsatoViewModel
    {

        private String _url;
        private String _title;
        /// <summary>
        /// These three flags are set only in Init here, and changing them raises no notification.
        /// </summary>
        public GoBackEnum GoBackType;
        public Boolean IsNeedAsync;
        public Boolean NeedMenu;
        private MvxCommand _toLoginCommand;
        private MvxCommand _toHomeCommand;

        public LGWebViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger, IGAForWebViewService gAForWebViewService)
            : base(dataSyncService, scheduleService, messenger, gAForWebViewService)
        {
        }

        /// <summary>
        /// Url and Title are assigned through their properties, so both raise change notifications
        /// during Init.
        /// </summary>
        public void Init(string url, string title = null, Boolean isNeedAsync = true, GoBackEnum goBackType = GoBackEnum.None, Boolean needMenu = true)
        {
            Url = url;
            Title = title;
            IsNeedAsync = isNeedAsync;
            GoBackType = goBackType;
            NeedMenu = needMenu;
        }

        public String Url
        {
            get { return _url; }
            set
            {
                _url = value;
                RaisePropertyChanged(() => Url);
            }
        }

        public String Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public ICommand ToLoginCommand
        {
            get
            {
                _toLoginCommand = _toLoginCommand ?? new MvxCommand(() =>
                {
                    ShowViewModel<LoginConfirmViewModel>();
                });
                return _toLoginCommand;
            }
        }

        public ICommand ToHomeCommand
        {
            get
            {
                _toHomeCommand = _toHomeCommand ?? new MvxCommand(() =>
                {
                    ShowViewModel<MainViewModel>();
                });
                return _toHomeCommand;
            }
        }

        public void GotoNativeLogin()
        {
            // Opens the native login screen with a fixed title. WebLoginViewModel opens the same
            // screen with a different title.
            ShowViewModel<LoginNewAccountViewModel>(new { title = "ログイン" });
        }

        public void GotoIDLinkSettingView()
        {
            // An absent setting reads as null, which takes the else branch whenever the guest
            // display name is non-null. WebLoginViewModel writes this setting after a login
            // succeeds.
            var loginType = Settings.Local.Get<string>("LoginType", null);
            //GuestBackupViewModel
            if (loginType == EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Guest))
            {
                ShowViewModel<GuestBackupViewModel>(new { title = "バックアップ設定" });
            }
            else
            {
                ShowViewModel<IDLinkSettingViewModel>(new { title = "アカウント連携" });
            }
        }

        /// <summary>
        /// The values are explicit (0, 1, 2), and None is Init's default for goBackType.
        /// </summary>
        public enum GoBackEnum
        {
            None = 0,
            BackToMain = 1,
            BackToSourceView = 2
        }


        /// <summary>
        /// Navigation parameters; the names and defaults are Init's.
        /// </summary>
        public class LGWebParam
        {
            /// <summary>
            /// LGWebParam has no property for goBackType, so navigating with it leaves GoBackType
            /// at its Init default of None.
            /// </summary>
            public string url { get; set; }
            public string title { get; set; }
            public bool isNeedAsync { get; set; } = true;
            public bool needMenu { get; set; } = true;
        }

        public class PageParam : LGWebParam
        {
            /// <summary>
            /// Lets callers build the parameters in one call, with the same defaults as the
            /// property initializers: title null, and both flags true.
            /// </summary>
            public PageParam(string url, string title = null, bool isNeedAsync = true, bool needMenu = true)
            {
                this.url = url;
                this.title = title;
                this.isNeedAsync = isNeedAsync;
                this.needMenu = needMenu;
            }
        }
    }
}
