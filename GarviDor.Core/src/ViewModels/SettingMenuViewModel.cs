/*
 * Builds the settings menu as four groups of SettingMenuContent items: child, profile, other and
 * sign-out. Each item carries the navigation to run when chosen. Start calls LoadMenuContentData,
 * which refreshes the fetus flag from the child service before building the groups, so ChildGroup
 * sees the current value. The profile and other groups are chosen from stored settings for login
 * type, LGCode and a registration flag. SettingItemSelectedCommand only invokes the chosen item's
 * action.
 */
using System;
using System.Collections.Generic;
using Acr.Settings;
using System.Windows.Input;
using GarviDor.Core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json.Linq;
using GarviDor.Core.Enums;

namespace GarviDor.Core.ViewModels
{
	public class SettingMenuViewModel : MvxViewModel
	{
		private readonly IDataSyncService _dataSyncService;
		private readonly IMvxMessenger _messenger;
		private readonly IChildService _childService;
		/// <summary>
		/// Only LoadMenuContentData sets this, so a call to the public ChildGroup before loading
		/// sees false and lists both registration options.
		/// </summary>
		private bool hasFetus = false;

		private List<SettingListGroup> _settingMenuContentList;

		public SettingMenuViewModel (IDataSyncService dataSyncService, IMvxMessenger messenger, IChildService childService)
		{
			_dataSyncService = dataSyncService;
			_messenger = messenger;
			_childService = childService;
		}

		public override void Start ()
		{
			LoadMenuContentData ();
		}

		public List<SettingListGroup> SettingMenuContentList{ 
			get { 
				return _settingMenuContentList; } 
		}


		//*********************************************
		// SettingItem選択時の処理
		//*********************************************
		private MvxCommand<SettingMenuContent> _settingtemSelectdCommand;
		public ICommand SettingItemSelectedCommand {
			get {
				_settingtemSelectdCommand = _settingtemSelectdCommand ?? new MvxCommand<SettingMenuContent> (item => {
					// Items carry their own delegate, so this command needs no per-item branching.
					item.SelectAction.Invoke();
				});
				return _settingtemSelectdCommand;
			}
		}


		/// <summary>
		/// With a fetus already registered only child registration is offered; otherwise baby and
		/// child registration are both offered. Each passes isFromSetting = true to the screen it
		/// opens.
		/// </summary>
		public SettingListGroup ChildGroup () {
			var returnValue = new List<SettingMenuContent>();
			if (hasFetus) {
				//お子さまを登録
				returnValue = new List<SettingMenuContent>{	
					new SettingMenuContent{ Title = "お子さまを登録", SelectAction = () => ShowViewModel<ChildRegisterContentsViewModel>(new { isFromSetting = true }) }
				};
			} else {
				// お子さま登録遷移
				returnValue = new List<SettingMenuContent>{	
					new SettingMenuContent{ Title = "おなかの赤ちゃんを登録", SelectAction = () => ShowViewModel<BabyRegisterContentsViewModel>(new { isFromSetting = true }) },
					new SettingMenuContent{ Title = "お子さまを登録", SelectAction = () => ShowViewModel<ChildRegisterContentsViewModel>(new { isFromSetting = true }) }
				};
			}

			// The groups are built with a null key.
			return new SettingListGroup (null, returnValue);
		}

		//プロフィールメニュー
		private SettingListGroup ProfileGroup () {
			var returnValue = new List<SettingMenuContent>();
			// Compares the stored login type with the display name of LoginTypeEnum.Guest. Guests
			// get backup settings; any other value, including a missing one (null), gets account
			// linking.
			if (Settings.Local.Get<string>("LoginType", null) == EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Guest)) {
				returnValue = new List<SettingMenuContent>{	
					new SettingMenuContent{ Title = "プロフィール情報", SelectAction = () => ShowViewModel<LGWebViewModel>(new { url = "https://www.handbook.example/profile#myProfile", title = "プロフィール情報"}) },
					new SettingMenuContent{ Title = "バックアップ設定", SelectAction = () => ShowViewModel<GuestBackupViewModel>(new { title = "バックアップ設定", isFromSetting = true }) }
				};
			} else {
				returnValue = new List<SettingMenuContent>{	
					new SettingMenuContent{ Title = "プロフィール情報", SelectAction = () => ShowViewModel<LGWebViewModel>(new { url = "https://www.handbook.example/profile#myProfile", title = "プロフィール情報" }) },
					new SettingMenuContent{ Title = "アカウント連携", SelectAction = () => ShowViewModel<IDLinkSettingViewModel>(new { title = "アカウント連携" }) }
				};
			}
			return new SettingListGroup (null, returnValue);
		}

		// その他グループ
		private SettingListGroup OtherGroup () {
			string LocalEntity = Settings.Local.Get<string>("LGCode", null);
			string SchedulerEntity = Settings.Local.Get<string>("SettingServiceKey_IsMyMeByoRegistered", null);

			var returnValue = new List<SettingMenuContent>();
			// Three cases: LGCode starting with "14" and flag exactly "True" gives three items; a
			// "14" prefix with any other flag gives two; any other or missing LGCode also gives
			// two. Only the first case adds the child-record link.
			if(!string.IsNullOrEmpty(LocalEntity) && LocalEntity.StartsWith("14", StringComparison.Ordinal)){
				if("True".Equals(SchedulerEntity)){
					returnValue = new List<SettingMenuContent>{	
						new SettingMenuContent{ Title = "プッシュ通知", SelectAction = () => ShowViewModel<SettingViewModel>()},
						new SettingMenuContent{ Title = "共有設定", SelectAction = () => ShowViewModel<LGWebViewModel>(new { url = "https://www.handbook.example/profile" ,title = "共有設定"}) },
						new SettingMenuContent{ Title = "お子さまの「マイME-BYOカルテ」連携", SelectAction = () => ShowViewModel<LGWebViewModel>(new { url = "https://www.handbook.example/Profile#MyMeByoChild" ,title = "お子さまの「マイME-BYOカルテ」連携" }) },
					};
				}else{
					returnValue = new List<SettingMenuContent>{	
						new SettingMenuContent{ Title = "プッシュ通知", SelectAction = () => ShowViewModel<SettingViewModel>()},
						new SettingMenuContent{ Title = "共有設定", SelectAction = () => ShowViewModel<LGWebViewModel>(new { url = "https://www.handbook.example/profile" ,title = "共有設定"}) },
					};
				}
			}else{
				returnValue = new List<SettingMenuContent>{	
					new SettingMenuContent{ Title = "プッシュ通知", SelectAction = () => ShowViewModel<SettingViewModel>()},
					new SettingMenuContent{ Title = "共有設定", SelectAction = () => ShowViewModel<LGWebViewModel>(new { url = "https://www.handbook.example/profile" ,title = "共有設定"}) },
				};
			}

			return new SettingListGroup (null, returnValue);
		}

		//退会グループ
		private SettingListGroup SignOutGroup () {
			var returnValue = new List<SettingMenuContent>{	
				new SettingMenuContent{ Title = "退会", SelectAction = () => ShowViewModel<LGWebViewModel>(new { url = string.Format("https://www.handbook.example/profiledeleter/input") , title = "退会" }) }
			};
			return new SettingListGroup (null, returnValue);
		}
			
		//*********************************************
		// メニューのコンテンツ調整
		//*********************************************
		public void LoadMenuContentData() {
			// Must run before the group builders, because ChildGroup reads hasFetus.
			hasFetus = _childService.HasFetus();
			_settingMenuContentList = new List<SettingListGroup> {
				ChildGroup (),
				ProfileGroup (),
				OtherGroup (),
				SignOutGroup ()
			};

		}

	}
}
