/*
 * Drives the screen shown after a child is registered. From here the user can register a fetus or
 * another child, return home, or open a web settings page. Both register commands publish
 * FetusChildRegisterMessages before navigating. The home command publishes GotoMainViewMessage,
 * shows MainViewModel and closes this screen. HasFetus asks the child service on every read, and
 * IsScheduler decides from two stored settings.
 */
using System;
using System.Windows.Input;
using Acr.Settings;
using GarviDor.Core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using GarviDor.Core.ViewModels.Messages;

namespace GarviDor.Core.ViewModels
{
	public class ChildRegisterFinishContentsViewModel : MvxViewModel
	{
		private readonly IChildService _childService;
		protected IMvxMessenger _messenger;
		private bool _isFromSetting;

		public ChildRegisterFinishContentsViewModel (IChildService childService, IMvxMessenger messenger)
		{
			_childService = childService;
			_messenger = messenger;
		}
			
		/// <summary>
		/// Called by MvvmCross with the navigation parameter isFromSetting.
		/// </summary>
		public void Init(bool isFromSetting) {
			_isFromSetting = isFromSetting;
		}

		/// <summary>
		/// Recomputed on every read and never announced through a change notification.
		/// </summary>
		public bool HasFetus{
			get{
				return _childService.HasFetus ();
			}
		}

		public bool IsFromSetting {
			get {
				return _isFromSetting;
			}
			set {
				if (_isFromSetting == value)
					return;
				_isFromSetting = value;
				RaisePropertyChanged (() => IsFromSetting);
			}
		}

		private MvxCommand _openBabyRegisterViewCommand;
		private MvxCommand _openChildRegisterViewCommand;
		private MvxCommand _openHomeViewCommand;
		private MvxCommand _openUniteSettingViewCommand;

		public ICommand OpenBabyRegisterViewCommand {
			get {
				_openBabyRegisterViewCommand = _openBabyRegisterViewCommand ?? new MvxCommand (() => {
					_messenger.Publish(new FetusChildRegisterMessages(this));
					ShowViewModel<BabyRegisterContentsViewModel> ();
				});

		        return _openBabyRegisterViewCommand;
			}
		}

		public ICommand OpenChildRegisterViewCommand {
			get {
				_openChildRegisterViewCommand = _openChildRegisterViewCommand ?? new MvxCommand (() => {
					_messenger.Publish(new FetusChildRegisterMessages(this));
					ShowViewModel<ChildRegisterContentsViewModel>();
				});

		        return _openChildRegisterViewCommand;
			}
		}
		public ICommand OpenHomeViewCommand {
			get {
				_openHomeViewCommand = _openHomeViewCommand ?? new MvxCommand (() => {
					// The message goes out first, then MainViewModel is shown, and only then is
					// this screen closed.
					_messenger.Publish(new GotoMainViewMessage(this,false));
					ShowViewModel<MainViewModel>();
					Close(this);
				});

				return _openHomeViewCommand;
			}
		}
		public ICommand OpenUniteSettingViewCommand {
			get {
				_openUniteSettingViewCommand = _openUniteSettingViewCommand ?? new MvxCommand (() => {
					// string.Format with no arguments returns the literal unchanged.
					ShowViewModel<LGWebViewModel>(new { url = string.Format("https://www.handbook.example/Profile#MyMeByoChild")});

				});

				return _openUniteSettingViewCommand;
			}
		}

		// メイン画面に遷移
		public void GoToMainView () {
			ShowViewModel<MainViewModel>();
		}

		/// <summary>
		/// True only when LGCode starts with "14" (ordinal) and the stored flag is exactly "True".
		/// For example, "14…" with "True" gives true, "14…" with "true" gives false, and a null
		/// LGCode gives false. Same check as OtherGroup in SettingMenuViewModel.
		/// </summary>
		public bool IsScheduler(){
			string LocalEntity = Settings.Local.Get<string>("LGCode", null);
			string SchedulerEntity = Settings.Local.Get<string>("SettingServiceKey_IsMyMeByoRegistered", null);
			if(!string.IsNullOrEmpty(LocalEntity) && LocalEntity.StartsWith("14", StringComparison.Ordinal)){
				if("True".Equals(SchedulerEntity)){
					return true;
				}else{
					return false;
				}
			}else{
				return false;
			}
		}
	}
}
