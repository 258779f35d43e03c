/*
 * Backs the screen shown after profile registration. Init stores the title, and for one specific
 * title it writes a local setting with the string "True". ChildLoginMsg picks its wording from
 * that same title. The commands open baby registration, child registration or the main screen, and
 * HasFetus asks the child service on every read.
 */
using System;
using GarviDor.Core.Services;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;

namespace GarviDor.Core.ViewModels
{
    public class LoginProfileFinishViewModel : MvxViewModel
    {
        private readonly IChildService _childService;

        private bool hasFetus;
        private string _titleMsg;
        private MvxCommand _openBabyRegisterContentsViewCommand;
        private MvxCommand _openChildRegisterContentsViewCommand;
        private MvxCommand _openHomeViewCommand;
        private string _childLoginMsg;

        public LoginProfileFinishViewModel(IChildService childService)
        {
            _childService = childService;
        }

        /// <summary>
        /// The title is compared as an exact string. The profile confirm screen passes a different
        /// title, so that path does not write the setting.
        /// </summary>
        public void Init(string titleMsg)
        {
            _titleMsg = titleMsg;
            if ("マイME-BYO登録完了".Equals(_titleMsg))
            {
                Acr.Settings.Settings.Local.Set("SettingServiceKey_IsTalriRixRegistered", "True");
            }
        }

        /// <summary>
        /// Not cached: each read calls the child service. No notification is raised when the answer
        /// changes.
        /// </summary>
        public bool HasFetus
        {
            get
            {
                return _childService.HasFetus();
            }
        }
        public string TitleMsg
        {
            get
            {
                return _titleMsg;
            }
            set
            {
                _titleMsg = value;
                RaisePropertyChanged(() => TitleMsg);
            }
        }
        /// <summary>
        /// The getter rebuilds the text from _titleMsg on every read, so a value assigned through
        /// the setter is replaced at the next read; the setter only triggers a notification.
        /// </summary>
        public string ChildLoginMsg
        {
            get
            {
                if ("マイME-BYO登録完了".Equals(_titleMsg))
                {
                    _childLoginMsg = "ありがとうございます！\n続いて、お子さまの情報を登録しましょう";
                    return _childLoginMsg;
                }
                _childLoginMsg = "続いて、\nお子さまの情報を登録しましょう";
                return _childLoginMsg;
            }
            set
            {
                _childLoginMsg = value;
                RaisePropertyChanged(() => ChildLoginMsg);
            }
        }

        /// <summary>
        /// Each navigation command is created once on first read and passes no parameters to the
        /// screen it opens.
        /// </summary>
        public ICommand OpenBabyRegisterContentsViewCommand
        {
            get
            {
                _openBabyRegisterContentsViewCommand = _openBabyRegisterContentsViewCommand ?? new MvxCommand(() =>
                {
                    ShowViewModel<BabyRegisterContentsViewModel>();
                });
                return _openBabyRegisterContentsViewCommand;
            }
        }

        public ICommand OpenChildRegisterContentsViewCommand
        {
            get
            {
                _openChildRegisterContentsViewCommand = _openChildRegisterContentsViewCommand ?? new MvxCommand(() =>
                {
                    ShowViewModel<ChildRegisterContentsViewModel>();
                });
                return _openChildRegisterContentsViewCommand;
            }
        }

        public ICommand OpenHomeViewCommand
        {
            get
            {
                _openHomeViewCommand = _openHomeViewCommand ?? new MvxCommand(() =>
                {
                    ShowViewModel<MainViewModel>();
                });
                return _openHomeViewCommand;
            }
        }
    }
}
