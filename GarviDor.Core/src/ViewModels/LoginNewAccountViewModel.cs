/*
 * Drives the account selection screen, which serves both logging in and registering a backup
 * account. The mode depends only on whether Title, set by Init, equals the backup-settings title.
 * In backup mode, the service labels gain a login suffix and the mail button reads as
 * registration. The UID, LNLNID and LG buttons then follow the NewAccount*Enabled settings.
 * Otherwise the LoginAccount*Enabled settings decide those buttons, and the labels are shorter.
 * The visibility of the skip button and image comes from the "IsFromNewAccountKey" setting, which
 * LoginConfirmViewModel writes before navigating here.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using GarviDor.Core.Services;
using MvvmCross.Plugins.Messenger;
using GarviDor.Core.Services.Interfaces;
using GarviDor.Core.Utils;
using GarviDor.Core.Http;
using GarviDor.Core.Enums;
using GarviDor.Core.Models.Entity;
using Acr.Settings;

namespace GarviDor.Core.ViewModels
{
    /// <summary>
    /// ログイン画面viewmodel
    /// </summary>
    public class LoginNewAccountViewModel : LoginCommonViewModel
    {
        string _useTitleMessage;
        string _gmailText;
        string _facebookText;
        string _lunaIDText;
        string _mailAddrButtonMsg;

        /// <summary>
        /// ログイン画面ViewModelコンストラクタ
        /// </summary>
        public LoginNewAccountViewModel(IDataSyncService dataSyncService,
                                        IScheduleService scheduleService,
                                        ILGCodeService lGCodeService,
                                        IMvxMessenger messenger,
                                        IAppleIDAuthService appleIDAuthService = null)
            : base(dataSyncService, scheduleService, lGCodeService, messenger, appleIDAuthService)
        {
        }

        /// <summary>
        /// MvvmCross calls this with the navigation parameters, for example the title sent by
        /// LoginConfirmViewModel. Title must be set before any getter below runs, because each
        /// label and visibility rule compares against it. isKanagawa defaults to false and is
        /// stored in Islorrimex.
        /// </summary>
        public void Init(string title, bool isKanagawa = false)
        {
            Title = title;
            Islorrimex = isKanagawa;
            InitLGItemList();
        }

        /// <summary>
        /// ツイッターログインボタンを隠蔽
        /// </summary>
        public bool ShouldHideTwitterButton
        {
            get
            {
                // The Twitter button is hidden in backup mode and shown in login mode. No setting
                // is consulted.
                return this.Title == "バックアップ設定";
            }
        }

        /// <summary>
        /// UIDログインボタンを隠蔽
        /// </summary>
        public bool ShouldHideUIDButton
        {
            get
            {
                // Example: in backup mode with NewAccountUIDEnabled false, the button is hidden.
                // In login mode with LoginAccountUIDEnabled true, it is shown.
                return (this.Title == "バックアップ設定" && !SettingsManager.Settings.NewAccountUIDEnabled) ||
                    (this.Title != "バックアップ設定" && !SettingsManager.Settings.LoginAccountUIDEnabled);
            }
        }

        /// <summary>
        /// LNLNIDログインボタンを隠蔽
        /// </summary>
        public bool ShouldHideLNLNIDButton
        {
            get
            {
                // Same rule as the UID button, using the LNLNID enable flags for each mode.
                return (this.Title == "バックアップ設定" && !SettingsManager.Settings.NewAccountLNLNIDEnabled) ||
                    (this.Title != "バックアップ設定" && !SettingsManager.Settings.LoginAccountLNLNIDEnabled);
            }
        }

        /// <summary>
        /// LGボタン表示
        /// </summary>
        public bool ShouldHideLGButton
        {
            get
            {
                // Same rule again, using the LGID enable flags. True means the LG button is
                // hidden.
                return (this.Title == "バックアップ設定" && !SettingsManager.Settings.NewAccountLGIDEnabled) ||
                    (this.Title != "バックアップ設定" && !SettingsManager.Settings.LoginAccountLGIDEnabled);
            }
        }

        public bool SkipButtonVisibility
        {
            get
            {
                // The flag is re-read on every access and no change notification is raised for it,
                // so a binding sees it only when it reads the property.
                return Settings.Local.Get<bool>("IsFromNewAccountKey");
            }
        }

        public bool ShouldShowImg
        {
            get
            {
                // The image shows only when the flag is true and Islorrimex is false. A navigation
                // with isKanagawa true therefore suppresses it.
                return Settings.Local.Get<bool>("IsFromNewAccountKey") && !Islorrimex;
            }
        }

        /// <summary>
        /// Titleメッセージ
        /// </summary>
        public string UseTitleMessage
        {
            get
            {
                // In login mode the fixed text replaces the field on every read. In backup mode
                // the getter returns whatever the setter last stored, which is null if the setter
                // was never called.
                if (this.Title != "バックアップ設定")
                {
                    _useTitleMessage = "お持ちのアカウントで\n今すぐログイン";
                }
                return _useTitleMessage;
            }
            set
            {
                _useTitleMessage = value;
                RaisePropertyChanged(() => UseTitleMessage);
            }
        }

        /// <summary>
        /// gmailボタン表示
        /// </summary>
        public string GmailText
        {
            get
            {
                // The getter rewrites the field from Title on each read, so a value given to the
                // setter is replaced on the next get. The setter's notification only makes
                // bindings re-read.
                if (this.Title == "バックアップ設定")
                {
                    _gmailText = "Gmailでログイン";
                }
                else
                {
                    _gmailText = "Gmail";
                }

                return _gmailText;
            }
            set
            {
                _gmailText = value;
                RaisePropertyChanged(() => GmailText);
            }
        }

        /// <summary>
        /// facebookボタン表示
        /// </summary>
        public string FacebookText
        {
            get
            {
                // The mode switch works as for GmailText.
                if (this.Title == "バックアップ設定")
                {
                    _facebookText = "Facebookでログイン";
                }
                else
                {
                    _facebookText = "Facebook";
                }

                return _facebookText;
            }
            set
            {
                _facebookText = value;
                RaisePropertyChanged(() => FacebookText);
            }
        }

        /// <summary>
        /// LunaIDボタン表示
        /// </summary>
        public string LunaIDText
        {
            get
            {
                // The mode switch works as for GmailText.
                if (this.Title == "バックアップ設定")
                {
                    _lunaIDText = "ルナルナIDでログイン";
                }
                else
                {
                    _lunaIDText = "ルナルナID";
                }

                return _lunaIDText;
            }
            set
            {
                _lunaIDText = value;
                RaisePropertyChanged(() => LunaIDText);
            }
        }

        /// <summary>
        /// 本人アドレスボタン表示
        /// </summary>
        public string MailAddrButtonMsg
        {
            get
            {
                if (this.Title == "バックアップ設定")
                {
                    _mailAddrButtonMsg = "メールアドレスを登録";
					// Reading this label also sets the inherited _isNewAccount flag: true for
					// registration in backup mode, false for login. IsNewAccount therefore matches
					// the mode only after this getter has run.
					_isNewAccount = true;
                }
                else
                {
                    _mailAddrButtonMsg = "メールアドレスでログイン";
					_isNewAccount = false;
                }
                return _mailAddrButtonMsg;
            }
            set
            {
                _mailAddrButtonMsg = value;
                RaisePropertyChanged(() => MailAddrButtonMsg);
                // IsNewAccount is raised here so bindings re-read the flag that the getter just
                // updated.
                RaisePropertyChanged(() => IsNewAccount);
            }
        }
    }
}
