/*
 * Backs the login confirmation screen. It reads the locally stored "OldLoginType" setting to pick
 * the screen text and to decide whether the user counts as new. It also offers four navigation
 * commands, each built on first access and reused afterwards. Before navigating, the commands
 * write local settings that later screens read. One is the "IsFromNewAccountKey" flag, which
 * LoginNewAccountViewModel uses for its skip button and image. The commands that lead to login,
 * home or language settings also blank the stored "LoginType". The constructor only passes its
 * services to LoginCommonViewModel.
 */
using System.Windows.Input;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using GarviDor.Core.Services;
using MvvmCross.Plugins.Messenger;
using GarviDor.Core.Services.Interfaces;
using Acr.Settings;

namespace GarviDor.Core.ViewModels
{
    public class LoginConfirmViewModel : LoginCommonViewModel
    {
        string _oldLoginType;
        string _loginConfirmText;
        bool _isNewUser;
        MvxCommand _openLoginNewAccountCommand;
        MvxCommand _openLoginHasAccountCommand;
        MvxCommand _openNotLoginHomeCommand;
        MvxCommand _openMultiLanguageCommand;

        /// <summary>
        /// LoginConfirmViewModel constructor
        /// </summary>
        public LoginConfirmViewModel(IDataSyncService dataSyncService,
                                     IScheduleService scheduleService,
                                     ILGCodeService lGCodeService,
                                     IMvxMessenger messenger,
                                     IAppleIDAuthService appleIDAuthService = null)
            : base(dataSyncService, scheduleService, lGCodeService, messenger, appleIDAuthService)
        {
        }

        /// <summary>
        /// oldログインタイプ
        /// </summary>
        public string OldLoginType
        {
            get
            {
                // Every read fetches the setting again, so the field only holds the last value
                // read and is never a cache.
                _oldLoginType = Settings.Local.Get<string>("OldLoginType");
                return _oldLoginType;
            }
        }

        /// <summary>
        /// ログインテキスト
        /// </summary>
        public string LoginConfirmText
        {
            get
            {
                // A missing or empty old login type gives the first-run welcome text. Any stored
                // value gives the prompt to log in again.
                _loginConfirmText = string.IsNullOrEmpty(OldLoginType) ? "地域とつながる、\n安心の子育て支援アプリです" : "再度ログインしてご利用ください。";
                return _loginConfirmText;
            }
        }

        /// <summary>
        /// 新規ユーザー
        /// </summary>
        public bool IsNewUser
        {
            get
            {
                // Each read recomputes the value from OldLoginType and overwrites the field, so a
                // value stored by the setter lasts only until the next read.
                _isNewUser = string.IsNullOrEmpty(OldLoginType);
                return _isNewUser;
            }
            set
            {
                _isNewUser = value;
                RaisePropertyChanged(() => IsNewUser);
                // LoginConfirmText depends on the same setting, so bound views are told to refresh
                // it as well.
                RaisePropertyChanged(() => LoginConfirmText);
            }
        }

        /// <summary>
        /// 新規アカウントでログイン画面への遷移コマンド
        /// </summary>
        public ICommand OpenLoginNewAccountCommand
        {
            get
            {
                // The ?? operator builds the command once, so later reads return the same instance
                // to the binding.
                _openLoginNewAccountCommand = _openLoginNewAccountCommand ?? new MvxCommand(() =>
                {
                    // True here makes SkipButtonVisibility and ShouldShowImg in
                    // LoginNewAccountViewModel read the flag as set.
                    Settings.Local.Set<bool>("IsFromNewAccountKey", true);
                    ShowViewModel<NewAccountLoginProfileViewModel>();
                });
                return _openLoginNewAccountCommand;
            }
        }

        /// <summary>
        /// アカウントをお持ちでログイン画面への遷移コマンド
        /// </summary>
        public ICommand OpenLoginHasAccountCommand
        {
            get
            {
                _openLoginHasAccountCommand = _openLoginHasAccountCommand ?? new MvxCommand(() =>
                {
                    // oldログインタイプをクリアする
                    Settings.Local.Set<string>("LoginType", string.Empty);
                    // Resetting the flag to false hides the skip button and image on the next
                    // screen, even if an earlier visit had set it.
                    Settings.Local.Set<bool>("IsFromNewAccountKey", false);
                    // The title reaches LoginNewAccountViewModel.Init. It differs from the
                    // backup-settings title, so that screen uses its login-mode labels and the
                    // LoginAccount*Enabled settings.
                    ShowViewModel<LoginNewAccountViewModel>(new { title = "ログイン" });
                });
                return _openLoginHasAccountCommand;
            }
        }

        /// <summary>
        /// ログインせずに利用（HOME画面へ遷移）コマンド
        /// </summary>
        public ICommand OpenNotLoginHomeCommand
        {
            get
            {
                _openNotLoginHomeCommand = _openNotLoginHomeCommand ?? new MvxCommand(() =>
                {
                    // oldログインタイプをクリアする
                    Settings.Local.Set<string>("LoginType", string.Empty);
                    // This path leaves IsFromNewAccountKey unchanged and goes straight to the home
                    // view model.
                    ShowViewModel<MainViewModel>();
                });
                return _openNotLoginHomeCommand;
            }
        }

        /// <summary>
        /// アプリの言語設定（他言語）ビュー遷移コマンド
        /// </summary>
        public ICommand OpenMultiLanguageCommand
        {
            get
            {
                _openMultiLanguageCommand = _openMultiLanguageCommand ?? new MvxCommand(() =>
                {
                    // oldログインタイプをクリアする
                    Settings.Local.Set<string>("LoginType", string.Empty);
                    // Like the other commands, it blanks LoginType before opening the language
                    // settings view.
                    ShowViewModel<MultiLanguageViewModel>();
                });
                return _openMultiLanguageCommand;
            }
        }
    }
}
