/*
 * Backs a dialog that says an account can't be used here. `Init` sets whether it was opened after
 * an ID cooperation attempt. `DialogTitle` and `ShouldShowMessage` check that flag first and then
 * fall back to `IsLogged`, which reads two local settings on every access. `OpenGuestBackupView`
 * opens `GuestBackupViewModel` with the backup-settings title and closes this dialog, while
 * `CloseDialog` only closes it.
 */
namespace GarviDor.Core.ViewModels
{
    using System;
    using System.Windows.Input;
    using Acr.Settings;
    using MvvmCross.Core.ViewModels;

    public class AccountExistDialogViewModel : MvxViewModel
    {
        private string _dialogTitle;
        /// <summary>
        /// A public field rather than a property, so it raises no change notification. In the shown
        /// code it is assigned only in `Init`, which runs before the view reads the title.
        /// </summary>
        public bool IsFromIDCooperation = false;

        public AccountExistDialogViewModel()
        {
        }

        public void Init(bool isFromIDCooperation = false)
        {
            IsFromIDCooperation = isFromIDCooperation;    
        }

        public string DialogTitle
        {
            get
            {
                // The title is recomputed on every read. The cooperation origin is checked before
                // login status, so a logged-in user arriving from cooperation still gets the same
                // wording as a user who is not logged in.
                if (IsFromIDCooperation)
                {
                    _dialogTitle = "登録済みアカウントのため、利用できません";
                } else
                {
                    if (IsLogged)
                    {
                        _dialogTitle = "本機能のご利用には\nバックアップ設定が必要です";
                    } else
                    {
                        _dialogTitle = "登録済みアカウントのため、利用できません";
                    }
                }

                return _dialogTitle;
            }

            set
            {
                _dialogTitle = value;
                RaisePropertyChanged(() => DialogTitle);
            }
        }

        public bool ShouldShowMessage 
        {
            get
            {
                // This is true only when the dialog was not opened from cooperation and the user
                // is logged in. For example, coming from cooperation while logged in gives false.
                if (IsFromIDCooperation)
                {
                    return false;
                }

                if (IsLogged)
                {
                    return true;
                } else
                {
                    return false;
                }
            }
        }

        public bool IsLogged
        {
            get
            {
                return this.GetLoginStatus();
            }
        }

        protected bool GetLoginStatus()
        {
            // With no stored value, the default string "False" makes `Convert.ToBoolean` return
            // false. A stored string that is not a boolean makes `Convert.ToBoolean` throw.
            string storedVersion = Settings.Local.Get(
                                       "SettingServiceKey_DataSyncSucceed", false.ToString());
            //  (会員登録完了ステータス)　かつ　ユーザーID　存在の場合、アカウント削除可能
            return (Convert.ToBoolean(storedVersion) && Settings.Local.Get(
                       "SettingServiceKey_UserID", (string)null) != null);
        }

        #region Private Methods

        /// <summary>
        /// バックアップ設定画面へ遷移
        /// </summary>
        private ICommand _openGuestBackupView;

        public ICommand OpenGuestBackupView
        {
            get
            {
                // The command is created on first access and cached, so every binding receives the
                // same instance.
                _openGuestBackupView =
                    _openGuestBackupView ?? new MvxCommand(() =>
                        {
                            // This passes the exact title that `GuestBackupViewModel.Init` stores,
                            // and that `ShouldHideUIDButton` compares against to choose the
                            // new-account UID setting.
                            ShowViewModel<GuestBackupViewModel>(
                                new { title = "バックアップ設定" });
                            this.Close(this);
                        });
                return _openGuestBackupView;
            }
        }

        /// <summary>
        /// アカウント登録ダイアログを閉じる
        /// </summary>
        private ICommand _closeDialog;

        public ICommand CloseDialog
        {
            get
            {
                _closeDialog =
                    _closeDialog ?? new MvxCommand(() =>
                        {
                            this.Close(this);
                        });
                return _closeDialog;
            }
        }

        #endregion
    }
}
