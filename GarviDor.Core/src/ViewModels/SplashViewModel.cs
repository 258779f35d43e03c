/*
 * Runs app start-up: moves stored tokens out of plain settings, creates or migrates the local
 * database, compares app and notice versions with downloaded values, and picks the first screen.
 * Init and Start both run SetSecretData and then InitializeDatabase. InitializeDatabase records
 * the starting schema version in originalDbVersion, which NextView later reads. DownloadVersion
 * begins the network stage: it either publishes a version-up dialog message or starts the notice
 * chain (DownloadNoticeVersion, DownloadZip, ExtractZip) without awaiting it and moves on to
 * NextView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platform;
using GarviDor.Core.Enums;
using GarviDor.Core.Error;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using System.Diagnostics;
using GarviDor.Core.Manager;
using GarviDor.Core.ViewModels.Messages;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.ViewModels;
using Acr.Settings;

namespace GarviDor.Core.ViewModels {
	public class SplashViewModel : BaseDataSyncViewModel {
		private readonly IDatabaseService _databaseService;
		/// <summary>
		/// NextView waits two seconds before navigating only when this is true and
		/// SplashImageCustomizeEnabled is also on.
		/// </summary>
		public bool IsSplashImageCustomizeExist = false;
		/// <summary>
		/// When either this or AndroidEventUrl is non-empty, NextView opens the book-sharing or
		/// event page instead of the usual start screen.
		/// </summary>
		public String AndroidBookSharingCode;
		public String AndroidEventUrl;
		/// <summary>
		/// Set by DownloadNoticeVersion and saved as NoticeVersion only after extraction and the
		/// notice update succeed. After any failure, the next check still compares against the old
		/// saved version.
		/// </summary>
		private String _downloadNoticeVersion;
		/// <summary>
		/// The schema version read before migration; NextView forces a data sync when it is below
		/// 100.
		/// </summary>
		private int originalDbVersion;
		/// <summary>
		/// PushType, ItemId and PushId are forwarded unchanged to MainViewModel when the normal
		/// start path reaches it.
		/// </summary>
		private int _pushType;
		public int PushType {
			get { return _pushType; }
			set {
				_pushType = value;
			}
		}
		private String _itemId;
		public String ItemId {
			get { return _itemId; }
			set {
				_itemId = value;
			}
		}
		private String _pushId;
		public String PushId {
			get { return _pushId; }
			set {
				_pushId = value;
			}
		}

		#region コンストラクタ
		public SplashViewModel (IDatabaseService databaseService,
								IDataSyncService dataSyncService,
								IScheduleService scheduleService,
								IMvxMessenger messenger) : base(dataSyncService, scheduleService, messenger) {
			_databaseService = databaseService;
		}
		#endregion

		/// <summary>
		/// Token handling runs before database setup; Start below runs the same two steps.
		/// </summary>
		public void Init() {
			SetSecretData();
			InitializeDatabase();
		}

		public override void Start() {
			SetSecretData();
			InitializeDatabase();
		}

		/// <summary>
		/// Reads the stored schema version ("1" if never saved), asks whether migration is needed
		/// from it, then initializes the database. Without migration the stored version is set
		/// straight to 102. With migration, the callback saves each version the service reports, so
		/// the stored value follows the service's progress.
		/// </summary>
		public void InitializeDatabase() {
			try {
				int dbVersion = Int32.Parse(Settings.Local.Get<string> ("DBVersion", "1"));
				originalDbVersion = dbVersion;

				bool needDataMigration = _databaseService.NeedMigration(dbVersion);
				_databaseService.InitializeDatabase();
				if (!needDataMigration) {
					Settings.Local.Set<string> ("DBVersion", 102.ToString ());
				} else {
					_databaseService.MigrateDatabase(dbVersion, (updatedVersion) => {
						Settings.Local.Set<string> ("DBVersion", updatedVersion.ToString ());
					});                    
				}
			} catch (Exception e) { 
				// Any failure, including Int32.Parse throwing on a non-numeric stored version, is
				// passed to the error handler with a message recommending a restart instead of
				// propagating.
				Mvx.Resolve<IErrorHandler>().HandleInitializeError("初期データの登録に失敗しました。アプリを再起動することをおすすめします。");
			}
		}

		// Versionチェック
		public async void DownloadVersion(bool isJP) {
			// If the published app version is newer than the installed one, IsConnecting is
			// cleared, the update dialog is requested with default texts, and navigation stops.
			// Otherwise the notice check starts without being awaited and NextView runs at once.
			var fileUtil = Mvx.Resolve<IFileUtil>();
			var donwloadAppVerion = await Mvx.Resolve<IFileDownloadManager>().GetAppVersion(fileUtil.AppVersionDownloadURL());

			string appVerion = fileUtil.LocalAppVersion();
			if (IsNeedUpdate(appVerion, donwloadAppVerion) == true) {
				IsConnecting = false;
				_messenger.Publish(new ShowVersionUpDialogMessage(this, null, null));
			} else {
                DownloadNoticeVersion();
				NextView(isJP);
			}
		}

		public async void DownloadNoticeVersion() {
			var fileUtil = Mvx.Resolve<IFileUtil>();
			// The saved NoticeVersion defaults to "0", so any positive published version triggers
			// a download on first run. For example, saved "3" against downloaded "3.1" compares
			// 3=3, then the extra 1>0 gives true.
			_downloadNoticeVersion = await Mvx.Resolve<IFileDownloadManager>().GetAppVersion(fileUtil.NoticeVersionDownloadURL());
			String appVerion = Settings.Local.Get<String>("NoticeVersion", "0");
			if (IsNeedUpdate(appVerion, _downloadNoticeVersion) == true) {
				DownloadZip();
			}
		}

		public async void DownloadZip() {
			Stopwatch sw = new Stopwatch ();
			sw.Start ();
			var fileUtil = Mvx.Resolve<IFileUtil>();
			// Only FileStateEnum.OK leads to extraction; any other result ends the chain, and the
			// notice version stays unsaved.
			var result = await Mvx.Resolve<IFileDownloadManager>().DownloadFile(fileUtil.ZipDownloadURL(), fileUtil.ZipFilePath());
			sw.Stop ();

			if (result == FileStateEnum.OK) {
				ExtractZip();
			}
		}

		public void ExtractZip() {
			var fileUtil = Mvx.Resolve<IFileUtil>();

			// NoticeVersion is saved and IDLinkNoticeMessage published only when extraction
			// returns OK and UpdateNotice does not throw. An exception returns early, so a later
			// check repeats the download.
			var result = fileUtil.ExtractZipFile(fileUtil.ZipFilePath(), fileUtil.FilePath());
			if (result == ExtractResult.OK) {
				try {
					_databaseService.UpdateNotice();
				} catch (Exception e) {
					return;
				}
				Settings.Local.Set<string>("NoticeVersion", _downloadNoticeVersion);
				Mvx.Resolve<IMvxMessenger>().Publish(new IDLinkNoticeMessage(this));
			}
		}

		public async void NextView(bool isJP) {
			// Each non-empty token is read into a local, its SecretData_ key is removed from
			// secret storage, and the value is assigned back through its property, so the removal
			// comes before the write.
			ReorganizeUserSessionData();

			// Without a web access token, none of the sync or deep-link logic runs and control
			// goes to GotoLogin.
			if (String.IsNullOrEmpty(AccessTokenForWEB) == false) {
				DataSyncManager.GetInstance().IsDirty = true;

				bool isExistAccessToken;
				// Databases that started below version 100 retry a forced DataSync until it
				// returns OK. After a failed attempt ends more than 5 seconds past the first
				// start, the login confirmation is requested and navigation stops. For example,
				// with failures ending at 1s, 3s and 6s, the check after 6s exceeds begin+5s and
				// gives up.
				if (originalDbVersion < 100) {
					DateTime begin = DateTime.Now;
					do {
						HttpResultEnum dataSyncCode = await DataSync(SyncTypeEnum.ForceSync);
						if (dataSyncCode == HttpResultEnum.OK) {
							isExistAccessToken = true;
							break;
						}

						DateTime end = DateTime.Now;
						var borderDate = begin.AddSeconds(5);
						if (borderDate.CompareTo(end) < 0) {
							_messenger.Publish(new OpenGotoLoginConfirmMessage(this));
							return;
						}
					} while(true);
				} else {
					// Databases at version 100 or above skip the sync and only check whether an
					// access token exists.
					isExistAccessToken = ExistAccessToken();
				}

				// With no token, listeners get UnRegisterMessage and the login confirmation screen
				// opens.
				if (isExistAccessToken == false) {
					_messenger.Publish<UnRegisterMessage> (new UnRegisterMessage (this));
					ShowViewModel<LoginConfirmViewModel> ();
				} else {
					if ((SettingsManager.Settings.SplashImageCustomizeEnabled == true) && 
						(IsSplashImageCustomizeExist == true) ) {
						await Task.Delay(TimeSpan.FromSeconds(2));
					}

					// The web-user flag is stored as bool text; bool.Parse reads it, with "False"
					// as the default.
					var isWebUser = bool.Parse (Settings.Local.Get<string>("SettingServiceKey_IsWebUser", false.ToString ()));
					// There are three routes. With no deep-link value the normal start runs. With
					// only a sharing code the sharing page opens. Any non-empty event URL, with or
					// without a code, opens the event page.
					if (String.IsNullOrEmpty (AndroidBookSharingCode) && String.IsNullOrEmpty (AndroidEventUrl)) {
						if (isWebUser) {
							ShowViewModel<MultiLanguageWebViewModel>(new {url = "https://www.portal.example/"});
						} else {
							// Non-web users reach MainViewModel only with a stored AccessToken and
							// IsLoggedIn true; every other case opens login confirmation.
							if (string.IsNullOrEmpty (AccessToken)) {
								ShowViewModel<LoginConfirmViewModel> ();
							} else {
								if (IsLoggedIn == false) {
									ShowViewModel<LoginConfirmViewModel> ();
								}
								else {
									ShowViewModel<MainViewModel> (new { pushType = this.PushType, itemId = this.ItemId, pushId = this.PushId, isFromSplash = true } );
								}
							}
						}
					} else if (!String.IsNullOrEmpty (AndroidBookSharingCode) && String.IsNullOrEmpty (AndroidEventUrl)) {
						//if schema is book sharing, then first row is share event url and second row is sharing code
						//first time using the app
						if (isWebUser) {
							// The code is appended to the sharing receive address and published,
							// then cleared both here and in BookShareCode once the page is shown.
							String locUrl = "https://www.portal.example/sharingmessenger/receive/" + AndroidBookSharingCode;
							_messenger.Publish<BookShareMessage>(new BookShareMessage(this, locUrl));
							ShowViewModel<MultiLanguageWebViewModel>(new {url = locUrl});
							AndroidBookSharingCode = null;
							BookShareCode = string.Empty;
						} else {
							DataSyncManager.GetInstance().IsDirty = true;
							// When IkedashiCloseComfirm holds any non-empty value, the
							// terms-reconfirmation page opens instead, with an empty title and no
							// menu. In that case the sharing code is not cleared.
							String showIkedashiCloseComfirm = Settings.Local.Get<string>("IkedashiCloseComfirm", null);
							ShowViewModel<LGWebViewModel>(new {url = (String.IsNullOrEmpty(showIkedashiCloseComfirm) ? "https://www.portal.example/sharingmessenger/receive/" + AndroidBookSharingCode : "https://www.portal.example/Information/ReconfirmRaltetorTerms"), title = (String.IsNullOrEmpty(showIkedashiCloseComfirm) ? "ブック共有" : ""), needMenu = String.IsNullOrEmpty(showIkedashiCloseComfirm), goBackType = LGWebViewModel.GoBackEnum.BackToMain});
							if (String.IsNullOrEmpty(showIkedashiCloseComfirm)) {
								AndroidBookSharingCode = null;
								BookShareCode = string.Empty;
							}
						}
					} else {
						if (isWebUser) {
							// The event path is percent-decoded before it is appended; for
							// example, "a%2Fb" becomes "a/b".
							String locUrl = "https://www.portal.example/" + Uri.UnescapeDataString(AndroidEventUrl);
							_messenger.Publish<EventMessage>(new EventMessage(this, locUrl));
							ShowViewModel<MultiLanguageWebViewModel>(new {url = locUrl});
							AndroidEventUrl = null;
							EventUrl = string.Empty;
						} else {
							DataSyncManager.GetInstance().IsDirty = true;
							// Follows the same rule as the sharing branch: a non-empty
							// IkedashiCloseComfirm shows the reconfirmation page and keeps the
							// event URL.
							String showIkedashiCloseComfirm = Settings.Local.Get<string>("IkedashiCloseComfirm", null);
							ShowViewModel<LGWebViewModel>(new {url = (String.IsNullOrEmpty(showIkedashiCloseComfirm) ? "https://www.portal.example/" + Uri.UnescapeDataString(AndroidEventUrl) : "https://www.portal.example/Information/ReconfirmRaltetorTerms"), title = (String.IsNullOrEmpty(showIkedashiCloseComfirm) ? "イベント予約" : ""), needMenu = String.IsNullOrEmpty(showIkedashiCloseComfirm), goBackType = LGWebViewModel.GoBackEnum.BackToMain});
							if (String.IsNullOrEmpty(showIkedashiCloseComfirm)) {
								AndroidEventUrl = null;
								EventUrl = string.Empty;
							}
						}
					}
				}
			} else {
				GotoLogin(isJP);
			}
		}

		public void GotoLogin(bool isJP) {
			// isJP false opens MultiLanguageViewModel; true opens the login confirmation screen.
			if (isJP == false) {
				ShowViewModel<MultiLanguageViewModel>();
			} else {
				ShowViewModel<LoginConfirmViewModel>();
			}
		}


		// 比較対象バージョンが新しければ true を、それ以外なら false を返却
		private bool IsNeedUpdate(String localVersion, String downloadVersion) {
			// Compares dot-separated numeric parts from left to right, and the first differing
			// pair decides. When one version has more parts, the first extra part above zero
			// decides: an extra part in the download means true, an extra part in local means
			// false. Zero parts are skipped, so "1.2" against "1.2.0" is false. For example, "1.9"
			// against "1.10" compares 9<10 and returns true. Convert.ToInt32 throws on non-numeric
			// parts.
			bool isNeedUpate = false;

			String[] localVersions = localVersion.Split('.');
			String[] downloadVersions = downloadVersion.Split('.');
			int maxLength = Math.Max(localVersions.Length, downloadVersions.Length);

			for (int i=0; i<maxLength; i++) {
				if (i < localVersions.Length && i < downloadVersions.Length) {
					if (Convert.ToInt32(localVersions[i]) < Convert.ToInt32(downloadVersions[i])) {
						isNeedUpate = true;
						break;
					} else if (Convert.ToInt32(localVersions[i]) > Convert.ToInt32(downloadVersions[i])) {
						isNeedUpate = false;
						break;
					}
					continue;
				}

				// 具体的な数値を補完して求める
				if (i < downloadVersions.Length && Convert.ToInt32(downloadVersions[i]) > 0) {
					isNeedUpate = true;
					break;
				}
				if (i < localVersions.Length && Convert.ToInt32(localVersions[i]) > 0) {
					isNeedUpate = false;
					break;
				}
			}
			return isNeedUpate;
		}

		public void SetSecretData() {
			// Each token is read twice: from plain local settings and from secret storage, both
			// under the original unprefixed keys.
			string accessToken =                    Settings.Local.Get<string>("AccessToken", null);
			string sessionIDForWEB =                Settings.Local.Get<string>("SessionIDForWEB", null);
			string accessTokenForWEB =              Settings.Local.Get<string>("AccessTokenForWEB", null);

			string accessToken_iOSKeychain =        _secretDataUtil.Get("AccessToken");
			string sessionIDForWEB_iOSKeychain =    _secretDataUtil.Get("SessionIDForWEB");
			string accessTokenForWEB_iOSKeychain =  _secretDataUtil.Get("AccessTokenForWEB");

			string platformName = Mvx.Resolve<IFileUtil>().PLATFORM_NAME();

			// 特定の自治体はsettingに残ったデータを退避する
			if ("サンプル市".Equals(SettingsManager.Settings.LGName) || "テスト市".Equals(SettingsManager.Settings.LGName)) {
				if ("android".Equals(platformName)) {
					if (!String.IsNullOrEmpty(accessToken)) {
						Settings.Local.Set("SecretData_AccessToken", accessToken);
						Settings.Local.Remove("AccessToken"); 
					}
					if (!String.IsNullOrEmpty(sessionIDForWEB)) {
						Settings.Local.Set("SecretData_SessionIDForWEB", sessionIDForWEB);
						Settings.Local.Remove("SessionIDForWEB"); 
					}
					if (!String.IsNullOrEmpty(accessTokenForWEB)) {
						Settings.Local.Set("SecretData_AccessTokenForWEB", accessTokenForWEB);
						Settings.Local.Remove("AccessTokenForWEB"); 
					}
				} else if ("iOS".Equals(platformName)) {
					if (!String.IsNullOrEmpty(accessToken_iOSKeychain)) {
						_secretDataUtil.Set("SecretData_AccessToken", accessToken_iOSKeychain);
						_secretDataUtil.Remove("AccessToken");
					}
					if (!String.IsNullOrEmpty(sessionIDForWEB_iOSKeychain)) {
						_secretDataUtil.Set("SecretData_SessionIDForWEB", sessionIDForWEB_iOSKeychain);
						_secretDataUtil.Remove("SessionIDForWEB");
					}
					if (!String.IsNullOrEmpty(accessTokenForWEB_iOSKeychain)) {
						_secretDataUtil.Set("SecretData_AccessTokenForWEB", accessTokenForWEB_iOSKeychain);
						_secretDataUtil.Remove("AccessTokenForWEB");
					}
				}
				return;
			}

			// その他はsettingの値を現在のsecretDataに移植し、 settingからは削除する
			if (!String.IsNullOrEmpty(accessToken)) {
				this.AccessToken 	= 	accessToken;
				Settings.Local.Remove("AccessToken");
			}
			if (!String.IsNullOrEmpty(sessionIDForWEB)) {
				this.SessionIDForWEB = sessionIDForWEB;
				Settings.Local.Remove("SessionIDForWEB");
			}
			if (!String.IsNullOrEmpty(accessTokenForWEB)) {
				this.AccessTokenForWEB =  accessTokenForWEB;
				Settings.Local.Remove("AccessTokenForWEB");
			}
		}

		private void ReorganizeUserSessionData() {
			if (!String.IsNullOrEmpty (AccessToken)) {
				var wkAccessToken = AccessToken;
				_secretDataUtil.Remove ("SecretData_AccessToken");
				AccessToken = wkAccessToken;
			}
			if (!String.IsNullOrEmpty (AccessTokenForWEB)) {
				var wkAccessTokenForWEB = AccessTokenForWEB;
				_secretDataUtil.Remove ("SecretData_AccessTokenForWEB");
				AccessTokenForWEB = wkAccessTokenForWEB;
			}
			if (!String.IsNullOrEmpty (SessionIDForWEB)) {
				var wkSessionIDForWEB = SessionIDForWEB;
				_secretDataUtil.Remove ("SecretData_SessionIDForWEB");
				SessionIDForWEB = wkSessionIDForWEB;
			}
		}
	}
}
