/*
 * Builds the side menu as an ordered list of groups. Each group holds MenuListContent items, and
 * each item carries its own navigation in SelectAction. Start chooses the groups from the login
 * state and from local settings flags, and it can insert optional groups and drop the last one for
 * guests. ItemSelectedCommand runs the tapped item's action, so the view needs no knowledge of
 * where an item leads. The helper methods build a fresh group on each call and capture values such
 * as URLs at that moment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

using GarviDor.Core.Services;
using GarviDor.Core.Enums;
using GarviDor.Core.Utils;

using Plugin.Badge;
using GarviDor.Core.ViewModels.Messages;

namespace GarviDor.Core.ViewModels
{
	public class MenuViewModel:BaseDataSyncViewModel
	{
		private MvxCommand<MenuListContent> _itemSelectdCommand;
		private List<MenuListGroup> _menuGroupList;
		private MvxCommand _openLoginConfirmViewCommand;

		public MenuViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger):
		base(dataSyncService, scheduleService, messenger)
		{
		}

		public override void Start()
		{
			base.Start();

			// The order in this initializer matters, because the inserts below use fixed
			// positions. The third and fourth slots depend on IsLoggedIn.
			this._menuGroupList = new List<MenuListGroup>()
			{
				this.HomeGroup(),
				this.InfoMenuGroup(),
				IsLoggedIn ? SettingMenuGroup() : CustomerSupportGroup(),
				IsLoggedIn ? LogoutGroup() : LoginGroup()
			};

			// Example for a logged-in user: [Home, Info, Setting, Logout]. With the child group
			// added it becomes [Home, Info, ChildId, Setting, Logout], and then HealthCare at 3
			// gives [Home, Info, ChildId, HealthCare, Setting, Logout]. Without the child group,
			// HealthCare lands before Setting's successor: [Home, Info, Setting, HealthCare,
			// Logout].
			if (IsLoggedIn)
			{
				// The child ID group needs both the stored permission flag, which is false when
				// unset, and at least one child record.
				if (Acr.Settings.Settings.Local.Get("SettingServiceKey_HasJiimoServicePermission", false) && this.IsChildExistAndBorn())
				  _menuGroupList.Insert(2, ChildIdGroup());
				if (SettingsManager.Settings.MyNurseRegistrationEnabled)
				  _menuGroupList.Insert(3, HealthCareGroup());
			}

			// guestとしてログインしていたらログアウトを不可にする
			if ( Acr.Settings.Settings.Local.Get<string>("LoginType") == EnumUtil<LoginTypeEnum>.DisplayName(LoginTypeEnum.Guest) ) {
				// Removes whichever group is last. That is Logout for a logged-in guest and Login
				// otherwise, so the position of that group must stay last.
				_menuGroupList.RemoveAt(_menuGroupList.Count - 1);
			}
		}

		#region property
		public ICommand ItemSelectedCommand
		{
			get
			{
				// The command is generic: the behaviour lives in each item's SelectAction, set
				// when its group is built.
				_itemSelectdCommand = _itemSelectdCommand ?? new MvxCommand<MenuListContent>(item =>
				{
					//遷移処理をバインドしておく
					item.SelectAction.Invoke();
				});
				return _itemSelectdCommand;
			}
		}

		/// <summary>
		/// There is no setter and no change notification. The list exists only after Start has run
		/// and stays null before that.
		/// </summary>
		public List<MenuListGroup> MenuGroupList
		{
			get
			{
				return _menuGroupList;
			}
		}

		public ICommand OpenLoginConfirmViewCommand { 
			get {
				_openLoginConfirmViewCommand = _openLoginConfirmViewCommand ?? new MvxCommand (() => {
					ShowViewModel<LoginConfirmViewModel>();
				});
				return _openLoginConfirmViewCommand;
			}
		}
		#endregion

		#region private
		private MenuListGroup HomeGroup() 
		{
			var items = new List<MenuListContent>{
				new MenuListContent {
					Title = "HOME",
					LeftIconFilePath = "home.png",
					RightIconFilePath = "arrow_right.png",
					SelectAction = () => {
						// After navigating to the main screen, it publishes GotoMainViewMessage
						// through the shared messenger so that subscribers can react.
						ShowViewModel<MainViewModel>();
						_messenger.Publish(new GotoMainViewMessage(this));
					}
				}
			};
			return new MenuListGroup(null, items);
		}


		private MenuListGroup InfoMenuGroup() {
			// May be null when no LG code is stored. Both checks below handle null: Equals returns
			// false, and IsNullOrEmpty selects the default.
			string lgCode = Acr.Settings.Settings.Local.Get<string>("LGCode", null);
			string soudanFilePath = "https://www.service.example/UsefulInfo/EmergencyConsultation"; 
			// A single, case-insensitive LG code value swaps in the local consultation page; every
			// other value, including null, keeps the emergency one.
			if ("01217".Equals(lgCode, StringComparison.OrdinalIgnoreCase)) {
				soudanFilePath = "https://www.service.example/UsefulInfo/LocalConsultation"; 
			}
			string kosotateVideoUrl = "https://www.service.example/VideoSupport/BabyFoodBath?lgcode=00000";
			if (!string.IsNullOrEmpty(lgCode)) {
				// The LG code is appended as the query value. Without a code, the fixed default
				// value set above is used.
				kosotateVideoUrl = "https://www.service.example/VideoSupport/BabyFoodBath?lgcode=" + lgCode;
			}

			var items = new List<MenuListContent> {
				new MenuListContent {
					Title = "カレンダー",
					LeftIconFilePath = "calender.png",
					RightIconFilePath = "arrow_right.png",
					SelectAction = () => {
						ShowViewModel<CalendarViewModel>();
					}
				},
				new MenuListContent {
					Title = "出産子育てお役立ち情報",
					LeftIconFilePath = "book.png",
					RightIconFilePath = "arrow_right.png",
					SelectAction = () => {
						// The anonymous object becomes navigation parameters, which MvvmCross
						// matches by property name to the target view model's Init.
						ShowViewModel<LocalContentWebViewModel>( new { filePath = "https://www.service.example/Sidereader/RecommendAll", title = "出産子育てお役立ち情報", isLocalContents = false, isFromMulti = true} );
					}
				},
				new MenuListContent {
					Title = "安産ピラティス動画",
					LeftIconFilePath = "video.png",
					RightIconFilePath = "arrow_right.png",
					url = "https://www.service.example/VideoSupport/Pilates",
					SelectAction = () => {
						ShowViewModel<LocalContentWebViewModel>( new { filePath = "https://www.service.example/VideoSupport/Pilates", title = "安産ピラティス動画", isLocalContents = false, isFromMulti = true } );
					}
				},
				new MenuListContent {
					Title = "初めての子育て動画",
					LeftIconFilePath = "video.png",
					RightIconFilePath = "arrow_right.png",
					url = kosotateVideoUrl,
					SelectAction = () => {
						// The lambda captures kosotateVideoUrl as it was computed when Start built
						// the menu, so a later change to the LG code appears only after the menu
						// is rebuilt.
						ShowViewModel<LocalContentWebViewModel>( new { filePath = kosotateVideoUrl, title = "初めての子育て動画", isLocalContents = false, isFromMulti = true} );
					}
				},
				new MenuListContent {
					Title = "子どもの救急相談",
					LeftIconFilePath = "emergency.png",
					RightIconFilePath = "arrow_right.png",
					SelectAction = () => {
						ShowViewModel<LGWebViewModel>( new { url = soudanFilePath, title = "子どもの救急相談", isFromMulti = false} );
					}
				}
			};
			return new MenuListGroup(null, items);
		}

		private MenuListGroup CustomerSupportGroup() {
			var items = new List<MenuListContent> {
				new MenuListContent {
					Title = "お客様サポート",
					LeftIconFilePath = "support.png",
					RightIconFilePath = "arrow_right.png",
					SelectAction = () => {
						ShowViewModel<SupportMenuViewModel>();
					}
				}
			};
			return new MenuListGroup(null, items);
		}

		private MenuListGroup LoginGroup () {
			var items = new List<MenuListContent> {
				new MenuListContent {
					Title = "ログイン",
					LeftIconFilePath = "login.png",
					RightIconFilePath = "arrow_right.png",
					SelectAction = () => {
						ShowViewModel<LoginConfirmViewModel>();
					}
				}
			};
			return new MenuListGroup (null, items);
		}

		private MenuListGroup ChildIdGroup () {
			var items = new List<MenuListContent> {
				new MenuListContent {
					Title = "子どもID",
					LeftIconFilePath = "hospital.png",
					RightIconFilePath = "arrow_right.png",
					SelectAction = () => {
						ShowViewModel<LGWebViewModel>( new { url = "https://www.service.example/Jiimoregister/List", title = "子どもID", isFromMulti = false} );
					}
				}
			};
			return new MenuListGroup (null, items);
		}

		private MenuListGroup SettingMenuGroup () {
			var items = new List <MenuListContent> {
				new MenuListContent {
					Title = "設定",
					LeftIconFilePath = "setting.png",
					RightIconFilePath = "arrow_right.png",
					SelectAction = () => {
						ShowViewModel<SettingMenuViewModel> ();
					}
				},
				new MenuListContent {
					Title = "お客様サポート",
					LeftIconFilePath = "support.png",
					RightIconFilePath = "arrow_right.png",
					SelectAction = () => {
						ShowViewModel <SupportMenuViewModel> ();
					}
				}
			};
			return new MenuListGroup (null, items);
		}

		private MenuListGroup HealthCareGroup ()
		{
			var items = new List<MenuListContent>
			{
				new MenuListContent ()
				{
					Title = "マイ保健師情報",
					LeftIconFilePath = "ico_healthnurse.png",
					RightIconFilePath = "arrow_right.png",
					SelectAction = () =>
					{
						// データベースに登録があるかどうかで分岐
						if(_scheduleService.FindHealthCareNurseData() != null)
							ShowViewModel<HealthCareDisplayViewModel>();
						else
							ShowViewModel<HealthCareInputViewModel>();
					}
				}
			};
			return new MenuListGroup (null, items);
		}

		private MenuListGroup LogoutGroup()
		{
			var items = new List<MenuListContent>
			{
				new MenuListContent ()
				{
					Title = "ログアウト",
					LeftIconFilePath = "logout.png",
					RightIconFilePath = "arrow_right.png",
					SelectAction = () =>
					{
						// Data is restored before navigating, so the login screen opens on the
						// reset state.
						RestoreAllData();
						ShowViewModel<LoginConfirmViewModel>();
					}
				}
			};
			return new MenuListGroup (null, items);
		}

		#endregion 

		#region BasePlugin
		public void ResetBadge()
		{
			// Clears the app icon badge through the Plugin.Badge cross-platform instance.
			CrossBadge.Current.ClearBadge();
		}
		#endregion

		/// <summary>
		/// Returns true only when the user is logged in, the database read through TryReadDB
		/// succeeds and at least one child record comes back. Not logged in, a failed read or an
		/// empty list all give false.
		/// </summary>
		private bool IsChildExistAndBorn () {
			List<Models.Entity.Child> childs = null;
			if (IsLoggedIn) {
				var DBresult = TryReadDB(() => _childService.FindBabys());
				if (DBresult.Success) {
					childs = DBresult.Value;
				}
			}
			return childs != null && childs.Count > 0;
		}
	}
}
