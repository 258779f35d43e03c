/*
 * Handles the language choice screen. The foreign-language command opens a web view, adding the
 * stored LG code when one exists, and marks the user as a web user. The Japanese command syncs
 * data when credentials are present, routes by the sync result and then clears the web-user flag.
 * The flag is kept in local settings as the string form of a bool.
 */
using System;

using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using System.Windows.Input;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;

using GarviDor.Core.Enums;
using GarviDor.Core.Manager;

namespace GarviDor.Core.ViewModels
{
	public class MultiLanguageViewModel:BaseDataSyncViewModel
	{
		private MvxCommand _useInForeignLanguage;
		private MvxCommand _useInJapanese;

		public MultiLanguageViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger):
		base(dataSyncService, scheduleService, messenger)
		{
		}

		public ICommand UseInForeignLanguage
		{
			get
			{
				_useInForeignLanguage = _useInForeignLanguage ??
					new MvxCommand(() => {
						var url = "https://www.service.example/login/next";
						// The LG code is added as a query string only when it is non-empty;
						// otherwise the bare URL is used.
						if (!string.IsNullOrEmpty(GarviDor.Core.Utils.SettingsManager.Settings.LGCode)) {
							url = url + "?lgcode=" + GarviDor.Core.Utils.SettingsManager.Settings.LGCode;
						}
						ShowViewModel<MultiLanguageWebViewModel>(new {url = url,isFromMultiView = true});
						// Stores bool.ToString(), so the saved value is "True". The navigation
						// call above has already been made when this runs.
						Acr.Settings.Settings.Local.Set<string>("SettingServiceKey_IsWebUser", true.ToString());
					});
				return _useInForeignLanguage;
			}
		}

		public ICommand UseInJapanese
		{
			get
			{
				_useInJapanese = _useInJapanese ?? new MvxCommand(async () =>
				{
					// A sync is attempted if there is an app access token, or if both the web
					// session ID and the web access token are set. Otherwise the user goes to
					// login.
					if( !string.IsNullOrEmpty(this.AccessToken) || ( !string.IsNullOrEmpty(this.SessionIDForWEB) && !string.IsNullOrEmpty(this.AccessTokenForWEB)) ) {
						IsConnecting = true;
						// Sets the dirty flag on the shared sync manager before the forced sync
						// runs.
						DataSyncManager.GetInstance().IsDirty = true;
						var result = await DataSync(SyncTypeEnum.ForceSync);
						IsConnecting = false;
						// Result mapping: Unauthorized opens login, BadRequest asks the user to
						// log in again, any other failure shows the result name, and OK opens the
						// main screen.
						if( result != HttpResultEnum.OK ){
							if( result == HttpResultEnum.Unauthorized ){
								ShowViewModel<LoginConfirmViewModel>();
							} else if ( result == HttpResultEnum.BadRequest ) {
								Mvx.Resolve<IDialogUtil>().ShowCompleteDialog("確認", "データ同期に失敗しました。\n再度ログインしなおしてください。", ()=>{});
							} else {
								Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", "データ同期に失敗しました。\r\n" + result.ToString(), ()=>{});
							}
						}else {
							//同期成功
							ShowViewModel<MainViewModel>();
						}
					} else {
						ShowViewModel<LoginConfirmViewModel>();
					}

					// Runs after every branch, including sync failures and the no-credentials
					// path.
					Acr.Settings.Settings.Local.Set<string>("SettingServiceKey_IsWebUser", false.ToString());
				});
				return _useInJapanese;
			}
		}

		/// <summary>
		/// Resets the same web-user flag for callers that are not running the Japanese command.
		/// </summary>
		public void SettingWebUser()
		{
			Acr.Settings.Settings.Local.Set<string>("SettingServiceKey_IsWebUser", false.ToString());
		}
	}
}
