/*
 * Keeps the device's account session and local data in step with the server for view models that
 * derive from this class. Settings-backed and secret-store properties hold the region values,
 * tokens and guest key. DataSyncCore fetches all data with the access token, falling back to a
 * token refresh or a fresh login when needed, and then saves the data, rebuilds local
 * notifications and updates the app badge. The registration methods read the sign-up screens'
 * static fields, post them with the web session or the access token, and save the returned data at
 * once. _allInfoData carries the fetched payload from the fetch methods to the save methods, and
 * IsConnecting is set around network work.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.Settings;
using GarviDor.Core.Enums;
using GarviDor.Core.Http;
using GarviDor.Core.Http.APIBase;
using GarviDor.Core.Manager;
using GarviDor.Core.Models.Logic;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.Views;
using MvvmCross.Platform;
using Plugin.Badge;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System.Linq;

namespace GarviDor.Core.ViewModels
{
	/// <summary>
	/// Base view model for screens that sign in, register or sync; subclasses can override
	/// DataSync, DataSyncCore, RefreshAccessTokenAsync and SaveAllData to change individual steps.
	/// </summary>
	public class BaseDataSyncViewModel : BaseViewModel
	{
		protected readonly IDataSyncService _dataSyncService;
        protected readonly IScheduleService _scheduleService;
		protected readonly IChildService _childService;

	    protected readonly IMvxMessenger _messenger;

        /// <summary>
        /// Result of the last registration started by SaveDataAsync; it is written and read only
        /// there.
        /// </summary>
        private bool infoRegisterRusult;

        protected bool _isConnecting;

	    /// <summary>
	    /// Latest server payload, set by GetAllDataAsync and the two register methods and read by
	    /// SaveAllData. It keeps its value between calls, so a fetch that fails leaves the previous
	    /// payload in place.
	    /// </summary>
	    protected AllInfoData _allInfoData;

        public BaseDataSyncViewModel(IDataSyncService dataSyncService, IScheduleService scheduleService, IMvxMessenger messenger)
		{
			_dataSyncService = dataSyncService;
            _scheduleService = scheduleService;
			// Resolved from the container rather than passed in, so IChildService must be
			// registered before this constructor runs.
			_childService = Mvx.Resolve<IChildService>();
            _messenger = messenger;
		}

		public string LGCode
		{
			get
			{
				return Settings.Local.Get<string>("LGCode", null);
			}
            set
			{
				// Appending an empty string turns null into "", so setting null stores an empty
				// value and the getter then returns "" rather than null.
				Settings.Local.Set<string>("LGCode", value + "");
			}
		}

        public string BookShareCode
        {
            get
            {
                return Settings.Local.Get<string>("BookSharingCode", null);
            }
            set
            {
                // Stored as given, unlike LGCode, so a null value is passed straight to the
                // settings store.
                Settings.Local.Set<string>("BookSharingCode", value);
            }
        }

        public string EventUrl
	    {
	        get
	        {
                return Settings.Local.Get<string>("EventUrl", null);
	        }
            set
            {
                Settings.Local.Set<string>("EventUrl", value);
            }
	    }

		public string LGAppTitle
		{
			get
			{
                return Settings.Local.Get<string>("LGTitle", null);
			}
            set
			{
                // Uses the same null-to-empty conversion as LGCode, as do CityName and ZipCode
                // below.
                Settings.Local.Set<string>("LGTitle", value + "");
			}
		}
        public string CityName
        {
            get
            {
                return Settings.Local.Get<string>("CityName", null);
            }
            set
            {
                Settings.Local.Set<string>("CityName", value + "");
            }
        }
        public string ZipCode
        {
            get
            {
                return Settings.Local.Get<string>("ZipCode", null);
            }
            set
            {
                Settings.Local.Set<string>("ZipCode", value + "");
            }
        }

        public string GuestKey
        {
            get
            {
                return Settings.Local.Get<string>("CreateGuest_GuestKey", null);
            }
            set
            {
                // A null value is ignored, so this setter cannot clear the key; RestoreAllData
                // removes it instead.
                if (value != null)
                {
                    Settings.Local.Set<string>("CreateGuest_GuestKey", value + "");
                }
            }
        }

        public string AccessToken
        {
            // Kept in the secret store rather than in plain settings, as are the two web values
            // below.
            get { return _secretDataUtil.Get("SecretData_AccessToken"); }
            set
            {
                // A null token is ignored, which keeps the old token when a login or registration
                // response carries none; sign-out clears it through RestoreAllData.
                if (value != null)
                {
                    _secretDataUtil.Set("SecretData_AccessToken", value + "");
                }
            }
        }

        public string AccessTokenForWEB
        {
            get { return _secretDataUtil.Get("SecretData_AccessTokenForWEB"); }
            set
            {
                if (value != null)
                {
                    _secretDataUtil.Set("SecretData_AccessTokenForWEB", value + "");
                }
            }
        }

        public string SessionIDForWEB
        {
            get { return _secretDataUtil.Get("SecretData_SessionIDForWEB"); }
            set
            {
                if (value != null)
                {
                    _secretDataUtil.Set("SecretData_SessionIDForWEB", value + "");
                }
            }
        }

        public bool IsConnecting  // 通信中の場合、戻るボタンや登録ボタンの効果を無効にする。
        {
            get { return _isConnecting; }
            set
            {
                _isConnecting = value;
                // Raised on every set, even when the value does not change.
                RaisePropertyChanged(() => IsConnecting);
            }
        }

        /// <summary>
        /// Only a non-empty token counts, so an empty string in the store reads as no token.
        /// </summary>
        public bool ExistAccessToken()
        {
            return !string.IsNullOrEmpty(AccessToken);
        }

        /// <summary>
        /// Hands itself and syncType to the DataSyncManager singleton; the default asks for a
        /// forced sync.
        /// </summary>
        public virtual async Task<HttpResultEnum> DataSync(SyncTypeEnum syncType = SyncTypeEnum.ForceSync)
        {
            return await DataSyncManager.GetInstance().Sync(this, syncType);
        }
	    
        /// <summary>
        /// With no token it goes straight to the refresh path. With a token, a fetch answering
        /// BadRequest also takes the refresh path, while any other failure, such as Unauthorized
        /// after RestoreAllData has run, is returned at once. Example: the stored token is rejected
        /// with BadRequest, RefreshAccessTokenAsync renews it, and GetAllDataAsync fetches again.
        /// </summary>
        public virtual async Task<HttpResultEnum> DataSyncCore()
        {
            // Set first, so each early return below must clear it, as both of them do.
            IsConnecting = true;

            bool isNeededUpdatingToken = false;
            if (string.IsNullOrEmpty(AccessToken))  // AccessTokenがない場合
            {
                isNeededUpdatingToken = true;
            }
            else // AccessTokenが有りの場合。AccessTokenを利用して、LoginProfileとDataSyncを同時に行う
            {
                var result = await GetAllDataAsync(AccessToken);
                if (result == HttpResultEnum.BadRequest)
                {
                    isNeededUpdatingToken = true;
                }
                else if (result != HttpResultEnum.OK)
                {
                    IsConnecting = false;
                    return result;
                }
            }

            if (isNeededUpdatingToken)
            {
                // A failure in the refresh or in the second fetch is returned as is, with no
                // retry.
                var result = await DataSyncRefreshAccessTokenAndAllData();
                if (result != HttpResultEnum.OK)
                {
                    IsConnecting = false;
                    return result;
                }
            }

            // _allInfoData can still be null here when GetAllDataAsync returned OK on the
            // Forbidden-with-redirect path, which stores only the redirect URL and no data, so
            // local saves are skipped.
            if (_allInfoData != null)
            {
                SaveDataSyncData();
                SaveGADimension();
            }

            // true + "" writes the string "True"; RestoreAllData writes "False" under the same
            // key.
            Settings.Local.Set<string>("SettingServiceKey_DataSyncSucceed", true + "");

            // The badge update is queued on the main thread and not awaited, so DataSyncCore
            // returns OK before the badge server call ends, and any exception from it is dropped.
            InvokeOnMainThread(async () =>
            {
                try
                {
                    await UpdateBadgeTotal();
                }
                catch (Exception)
                {
                }
            });

            IsConnecting = false;
            return HttpResultEnum.OK;
        }

        /// <summary>
        /// Runs the token step, then fetches all data with whatever token that step stored; a
        /// failed token step returns its code and skips the fetch.
        /// </summary>
        public async Task<HttpResultEnum> DataSyncRefreshAccessTokenAndAllData()
        {
            var result = await RefreshAccessTokenAsync(SessionIDForWEB, AccessTokenForWEB, AccessToken);

            if (result != HttpResultEnum.OK)
            {
                return result;
            }
            return await GetAllDataAsync(AccessToken);
        }

        /// <summary>
        /// Builds one badge request for each local notification entry, trims duplicates, sets the
        /// app badge from local counts and then replaces it with the server's total when the server
        /// answers. Returns OK whenever it completes, even when the read or the server call fails.
        /// </summary>
        public async Task<HttpResultEnum> UpdateBadgeTotal()
        {
            List<NotificationGroup> notiList = new List<NotificationGroup>();
            List<BadgeTotalRequest> badgeList = new List<BadgeTotalRequest>();
            var badgeNumber = 0;

            // A failed read leaves notiList empty, so the local badge is still set and an empty
            // list is sent.
            var readResult = TryReadDB(() =>
            {
                return _scheduleService.GetNotificationList();
            });

            if (readResult.Success)
            {
                notiList = readResult.Value;
            }

            if (notiList != null && notiList.Count() > 0)
            {
                foreach (var item in notiList)
                {
                    // Each entry in a group yields its own request whose count covers the whole
                    // group, so a group of three unread Event entries yields three Event requests
                    // that each count 3.
                    foreach (var content_loopVariable in item)
                    {
                        var content = content_loopVariable;
                        var badgeObj = new BadgeTotalRequest();
                        // A notification type not listed here still adds a request that keeps its
                        // default values.
                        switch (content.NotificationType)
                        {
                            case NotificationType.Event:
                                {
                                    badgeObj.BadgeType = BadgeEnum.Event;
                                    // Counts the group's entries with HaveRead false, whatever
                                    // their type.
                                    badgeObj.BadgeNumber = item.Count(obj => !obj.HaveRead == true);
                                }
                                break;
                            case NotificationType.Schedule:
                                {
                                    badgeObj.BadgeType = BadgeEnum.Schedule;
                                    badgeObj.ItemID = content.ChildId;
                                    // Counted per child: only Schedule entries with the same
                                    // ChildId and HaveRead false.
                                    badgeObj.BadgeNumber = item.Count(obj => obj.NotificationType == NotificationType.Schedule && !obj.HaveRead == true && obj.ChildId == content.ChildId);
                                }
                                break;
                            case NotificationType.EventReserve:
                                {
                                    // Reservation notices use the Schedule badge type but are
                                    // counted apart from the same child's Schedule entries.
                                    badgeObj.BadgeType = BadgeEnum.Schedule;
                                    badgeObj.ItemID = content.ChildId;
                                    badgeObj.BadgeNumber = item.Count(obj => obj.NotificationType == NotificationType.EventReserve && !obj.HaveRead == true && obj.ChildId == content.ChildId);
                                }
                                break;
                            case NotificationType.TimeLine:
                                {
                                    badgeObj.BadgeType = BadgeEnum.TimeLine;
                                    // Counted per timeline item, matched on ForeignID.
                                    badgeObj.ItemID = content.ForeignID;
                                    badgeObj.BadgeNumber = item.Count(obj => !obj.HaveRead == true && obj.ForeignID == content.ForeignID);
                                }
                                break;
                            case NotificationType.Coupon:
                                {
                                    badgeObj.BadgeType = BadgeEnum.Coupon;
                                    badgeObj.BadgeNumber = item.Count(obj => !obj.HaveRead == true);
                                }
                                break;
                            case NotificationType.PersonalNotif:
                                {
                                    // Personal and system notices share the Notification badge
                                    // type, but each is counted only over its own notification
                                    // type.
                                    badgeObj.BadgeType = BadgeEnum.Notification;
                                    badgeObj.BadgeNumber = item.Count(obj => !obj.HaveRead == true && obj.NotificationType == NotificationType.PersonalNotif);
                                }
                                break;
                            case NotificationType.System:
                                {
                                    badgeObj.BadgeType = BadgeEnum.Notification;
                                    badgeObj.BadgeNumber = item.Count(obj => !obj.HaveRead == true && obj.NotificationType == NotificationType.System);
                                }
                                break;
                        }
                        badgeList.Add(badgeObj);
                    }
                }
            }

            if (badgeList.Count() > 0)
            {
                // For badge types that are not per child or per item, one request per type is
                // kept: all requests of that type are removed and the first is added back.
                // Example: Event(2), Event(2), Coupon(1) becomes Event(2), Coupon(1).
                // PersonalNotif and System both map to Notification, so only the first of those
                // survives. Schedule and TimeLine requests are all kept.
                foreach (var obj in badgeList.Where(obj => obj.BadgeType != BadgeEnum.TimeLine && obj.BadgeType != BadgeEnum.Schedule).GroupBy(obj => obj.BadgeType))
                {
                    if (obj.First() != null)
                    {
                        badgeList.RemoveAll(s => s.BadgeType == obj.First().BadgeType);
                        badgeList.Add(obj.First());
                    }
                }
            }

            // The local estimate is shown first: the not-read count plus the stored city count,
            // read from a setting that defaults to "0". A non-numeric value there makes int.Parse
            // throw.
            InvokeOnMainThread(() =>
            {
                badgeNumber = _scheduleService.GetNotReadCount();
                badgeNumber += int.Parse(Settings.Local.Get<string>(ValsatoDefine.SettingServiceKey_CityCount, 0 + ""));
                CrossBadge.Current.ClearBadge();
                CrossBadge.Current.SetBadge(badgeNumber);
            });

            // The server total, when present, replaces the local estimate; otherwise the local
            // number stays.
            var result = await _dataSyncService.BadgeTotalAsync(AccessToken, badgeList);

            if (result != null && result.Status && result.Data != null)
            {
                InvokeOnMainThread(() =>
                {
                    CrossBadge.Current.ClearBadge();
                    CrossBadge.Current.SetBadge(result.Data.BadgeNumber);
                });
            }

            return HttpResultEnum.OK;
        }

        /// <summary>
        /// Takes one of two paths. With no access token it logs in with the web session values.
        /// With a token it refreshes it, and if the refresh fails while a guest key is stored, it
        /// logs in again as a guest. OtherError from either login becomes Unauthorized, and a
        /// refresh BadRequest with no guest key stays BadRequest. Any other failure becomes
        /// InternalServerError.
        /// </summary>
        protected virtual async Task<HttpResultEnum> RefreshAccessTokenAsync(string sessionID, string accessTokenForWeb, string accessToken = null)
        {
            if (string.IsNullOrEmpty(accessToken)) // accessTokenがない場合、ログイン処理を行ってaccessTokenを取得する
            { // accessTokenForWebとsessionIDがない場合、ログイン失敗、または、ログイン状態が有効ではない

                if (string.IsNullOrEmpty(sessionID) && string.IsNullOrEmpty(accessTokenForWeb))
                {
                    return HttpResultEnum.Unauthorized;
                }

                // Either the session ID or the web token may be empty here, but not both.
                var loginResult = await _dataSyncService.LoginAsync(sessionID, accessTokenForWeb);
                if (!loginResult.Status)
                {
                    if (loginResult.ErrorCode.Equals(ValsatoBaseResponse.OtherError))
                    {
                        return HttpResultEnum.Unauthorized;
                    }
                    return HttpResultEnum.InternalServerError;
                }
                if (loginResult.Data != null)
                {
                    // A successful login with no Data still returns OK and leaves the stored token
                    // unchanged.
                    this.AccessToken = loginResult.Data.AccessToken;
                }
            }
            else ////accessTokenがある場合、トークンの期限リフレッシュを行う
            {
                var refreshResult = await _dataSyncService.RefreshTokenAsync(accessToken);
                if (!refreshResult.Status)
                {
                    // The guest key is used only as a fallback after a failed refresh.
                    if (!string.IsNullOrEmpty(GuestKey))
                    {
                        var guestRequest = new GuestLoginRequest
                        {
                            Token = GuestKey
                        };

                        var guestLoginResult = await _dataSyncService.GuestLoginAsync(guestRequest);
                        if (!guestLoginResult.Status)
                        {
                            if (guestLoginResult.ErrorCode.Equals(ValsatoBaseResponse.OtherError))
                            {
                                return HttpResultEnum.Unauthorized;
                            }
                            return HttpResultEnum.InternalServerError;
                        }
                        if (guestLoginResult.Data != null)
                        {
                            this.AccessToken = guestLoginResult.Data.AccessToken;
                        }
                    }
                    else
                    {
                        // With no guest key, a refresh rejected with BadRequest is passed up as
                        // BadRequest.
                        if (refreshResult.ErrorCode.Equals(BaseResponse.BadRequest))
                        {
                            return HttpResultEnum.BadRequest;
                        }
                        return HttpResultEnum.InternalServerError;
                    }
                }
                
                // Reached after a successful refresh or a successful guest login; the token is
                // overwritten only when the refresh result carries a non-empty one.
                if (refreshResult.Data != null && !string.IsNullOrEmpty(refreshResult.Data.AccessToken))
                {
                    this.AccessToken = refreshResult.Data.AccessToken;
                }
            }

            return HttpResultEnum.OK;
	    }

        /// <summary>
        /// Fetches all account data and keeps it in _allInfoData for the saves in DataSyncCore.
        /// Unauthorized also runs RestoreAllData.
        /// </summary>
        protected async Task<HttpResultEnum> GetAllDataAsync(string accessToken)
        {
            var result = await _dataSyncService.GetAllData(accessToken);
            if (!result.Status)
            {
                // Unauthorized signs the user out locally before returning.
                if (result.ErrorCode == BaseResponse.Unauthorized)
                {
                    RestoreAllData();
                    return HttpResultEnum.Unauthorized;
                }
                else if (result.ErrorCode == BaseResponse.BadRequest)
                {
                    return HttpResultEnum.BadRequest;
                }
                else if (result.ErrorCode == BaseResponse.Forbidden && !string.IsNullOrEmpty(result.RedirectUrl))
                {
                    Settings.Local.Set<string>("ElretixCloseComfirm", result.RedirectUrl);
                    return HttpResultEnum.OK;
                }
                return HttpResultEnum.InternalServerError;
            }

            _allInfoData = result.Data;
            // A success without data saves nothing here, and DataSyncCore then skips the local saves.
            if (_allInfoData != null)
            {
                // Only the user settings are saved here; the database write and the notifications
                // are left to DataSyncCore.
                SaveUserData(_allInfoData.UserLGInfo);
            }

            return HttpResultEnum.OK;
        }

        /// <summary>
        /// Uses the same error mapping as GetAllDataAsync but posts new children with the access
        /// token. It saves everything itself rather than leaving the saves to DataSyncCore.
        /// </summary>
        protected async Task<HttpResultEnum> RegisterChildrenAndGetAllDataAsync(RegisterChildrenRequest data, string accessToken)
        {
            var result = await _dataSyncService.RegisterChildrenAndGetAllData(data, accessToken);

            if (!result.Status)
            {
                if (result.ErrorCode == BaseResponse.Unauthorized)
                {
                    RestoreAllData();
                    return HttpResultEnum.Unauthorized;
                }
                else if (result.ErrorCode == BaseResponse.BadRequest)
                {
                    return HttpResultEnum.BadRequest;
                }
                else if (result.ErrorCode == BaseResponse.Forbidden && !string.IsNullOrEmpty(result.RedirectUrl))
                {
                    Settings.Local.Set<string>("ElretixCloseComfirm", result.RedirectUrl);
                    return HttpResultEnum.OK;
                }
                return HttpResultEnum.InternalServerError;
            }
            //保存AccessToken和AllData

            _allInfoData = result.Data;
            // On success the response's token replaces the stored one, a null being ignored by the
            // setter. Then user settings, database data and the child ages are saved, in that
            // order.
            if (_allInfoData != null)
            {
                //save access token
                this.AccessToken = _allInfoData.UserLGInfo.AccessToken;
                SaveUserData(_allInfoData.UserLGInfo);
                SaveDataSyncData();
                SaveGADimension();
            }

            return HttpResultEnum.OK;
        }

        /// <summary>
        /// Sign-up variant that posts the profile and children with the web session ID instead of
        /// an access token; its error mapping and saves match RegisterChildrenAndGetAllDataAsync.
        /// </summary>
        protected async Task<HttpResultEnum> RegisterAndGetAllDataAsync(RegisterProfileAndChildrenRequest data, string sessionID)
		{
            var result = await _dataSyncService.RegisterAndGetAllData(data, sessionID);
            if (!result.Status)
			{
                if (result.ErrorCode == BaseResponse.Unauthorized)
				{
					RestoreAllData();
                    return HttpResultEnum.Unauthorized;
				}
                else if (result.ErrorCode == BaseResponse.BadRequest)
				{
                    return HttpResultEnum.BadRequest;
				}
                else if (result.ErrorCode == BaseResponse.Forbidden && !string.IsNullOrEmpty(result.RedirectUrl))
                {
                    Settings.Local.Set<string>("ElretixCloseComfirm", result.RedirectUrl);
                    return HttpResultEnum.OK;
                }
                return HttpResultEnum.InternalServerError;
			}
			//保存AccessToken和AllData

            _allInfoData = result.Data;
            if (_allInfoData != null)
			{
				//save access token
				this.AccessToken = _allInfoData.UserLGInfo.AccessToken;
				SaveUserData(_allInfoData.UserLGInfo);
				SaveDataSyncData();
                SaveGADimension();
			}

            return HttpResultEnum.OK;
		}

        /// <summary>
        /// Overwrites each stored value only when the response field is non-empty, so blank fields
        /// keep the earlier values. data itself must not be null.
        /// </summary>
        public void SaveUserData(UserLGInfo data)
		{
			if (!string.IsNullOrEmpty(data.LGCode))
			{
				LGCode = data.LGCode;
			}

			if (!string.IsNullOrEmpty(data.LGAppTitle))
			{
				LGAppTitle = data.LGAppTitle;
			}
            if (!string.IsNullOrEmpty(data.CityName))
            {
                CityName = data.CityName;
            }
            if (!string.IsNullOrEmpty(data.ZipCode))
            {
                ZipCode = data.ZipCode;
            }
            if (!string.IsNullOrEmpty(data.UserID)) 
            {
                // The user ID, default-title flag and registration flag are written together, and
                // only when a user ID is present; the bools are stored as "True" or "False".
                Settings.Local.Set<string>("SettingServiceKey_UserID", data.UserID);
                Settings.Local.Set<string>("SettingServiceKey_IsDefaultTitle", data.IsDefaultTitle + "");
                Settings.Local.Set<string>("SettingServiceKey_IsMyMeByoRegistered", data.IsMyMeByoRegistered + "");
            }

            // Remote push is registered only when the push switch is on and the user ID is known.
            if (_notificationUtil.GetPushSwitchValue() && !string.IsNullOrEmpty(data.UserID))
            {
                _notificationUtil.RegisterRemoteNotification();
            }
		}

		/// <summary>
		/// Returns whether the database write succeeded. Local notifications are rebuilt only on
		/// success, so they come from the freshly saved data.
		/// </summary>
		protected bool SaveDataSyncData()
		{
		    var result = TryWriteDB(() =>
		    {
		        SaveAllData();
		    });
            if (result)
            {
                RegistAllLocalNotification();
            }
            return result;
		}

		/// <summary>
		/// Overridable database write. It uses _allInfoData and the stored LGCode, so SaveUserData
		/// must run first for a new LGCode to be used, as it does in every save path above.
		/// </summary>
		protected virtual void SaveAllData()
		{
		    TryWriteDB(() =>
		    {
		        _dataSyncService.SaveAllData(_allInfoData, LGCode);
		    });
		}

		protected void SaveGADimension ()
		{
			// Both ages come from the child service and are stored as strings.
			var fetusAge = _childService.GetChildGADimension (ChildType.Fetal);
			var babyAge = _childService.GetChildGADimension (ChildType.Baby);
			// Example: Years 1 and Months 3 give "1歳3か月"; with no baby the stored value is empty.
			var babyAgeString = babyAge != null ? string.Format ("{0}歳{1}か月", babyAge.Years, babyAge.Months) : string.Empty;
			// With no fetus the week count is stored as "0".
			Settings.Local.Set<string> ("FetusDimension", fetusAge == null ? "0" : fetusAge.PregnancyWeeks.ToString ());
            Settings.Local.Set<string>("ChildDimension", babyAgeString);
		}

        /// <summary>
        /// Rebuilds the local notifications from the schedule data, but only while push is switched
        /// on.
        /// </summary>
        private void RegistAllLocalNotification()
        {
            if (!_notificationUtil.GetPushSwitchValue())
            {
                return;
            }
            var param = _notificationUtil.GetLocalNotificationParam();

            var result = TryReadDB(() =>
            {
                return _scheduleService.GetNotificationParamList(param);
            });

            // Existing notifications are cancelled before registering, so the old set is gone
            // before the new one is added. On a failed read the list passed is null.
            _notificationUtil.CancelAllLocalNotification();

            if (result.Success)
            {
                _notificationUtil.RegistAllLocalNotification(result.Value);
            }
            else
            {
                _notificationUtil.RegistAllLocalNotification(null);
            }
        }

        protected void CancelAllLocalNotification()
        {
            _notificationUtil.CancelAllLocalNotification();
        }

        protected void CancelRemoteNotification()
        {
            _notificationUtil.CancelRemoteNotification();
        }

        /// <summary>
        /// Signs the user out on this device: reminders and push are cancelled, the local data
        /// deleted, and the tokens, user ID and sync flag removed, so the login screen comes next.
        /// </summary>
        public void RestoreAllData()
        {
            CancelAllLocalNotification();
            CancelRemoteNotification();
            TryWriteDB(() => _dataSyncService.DeleteAllData());
            _secretDataUtil.Remove("SecretData_AccessToken");
            _secretDataUtil.Remove("SecretData_AccessTokenForWEB");
            _secretDataUtil.Remove("SecretData_SessionIDForWEB");
            Settings.Local.Remove("SettingServiceKey_UserID");
            Settings.Local.Remove("LoginType");
            Settings.Local.Remove("CreateGuest_GuestKey");
            // Marks the sync as not succeeded with "False"; LGCode, title, city and zip code stay
            // stored.
            Settings.Local.Set<string>("SettingServiceKey_DataSyncSucceed", false.ToString());
        }

        /// <summary>
        /// Stores the returned list under "SaveCooperationListKey" only on success and reports the
        /// server status.
        /// </summary>
        public async Task<bool> GetIDCooperationInfoList(IDCooperationRequest bodyRequest)
        {
            var result = await _dataSyncService.GetIDCoopearationListAsync(bodyRequest, AccessToken);
            if (result.Status)
            {
                Settings.Local.Set<List<string>>("SaveCooperationListKey", result.Data);
            }
            return result.Status;
        }

	    /// <summary>
	    /// Creates a guest, then goes on by route. The existing-account button opens the login
	    /// profile screen with the new web values. A profile LGCode starting with "14", while the
	    /// Lorrimex setting is not disabled, opens the web profile screen with the entered details.
	    /// Any other case registers at once through SaveDataAsync and shows a dialog if that fails.
	    /// </summary>
	    public async Task GuestAccountLogin(bool isFromExistAccountButton = false)
	    {
	        if (await CreateGuest())
	        {
                if (isFromExistAccountButton)
                {
                    ShowViewModel<NewAccountLoginProfileViewModel>(new { accessTokenForWEB = AccessTokenForWEB, sessionIDForWEB = SessionIDForWEB });
                }
                else if (!string.IsNullOrEmpty(NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode) && NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode.StartsWith("14", StringComparison.OrdinalIgnoreCase) && !SettingsManager.Settings.LorrimexDisabled)
                {
                    ShowViewModel<LoginProfileWebViewModel>(new
                    {
                        name = NewAccountLoginProfileViewModel._newAccountLoginProfile.Name,
                        zipCode = NewAccountLoginProfileViewModel._newAccountLoginProfile.ZipCode,
                        gender = NewAccountLoginProfileViewModel._newAccountLoginProfile.Sex,
                        birthDayTime = NewAccountLoginProfileViewModel._newAccountLoginProfile.BirthDayTime,
                        address = NewAccountLoginProfileViewModel._newAccountLoginProfile.Address,
                        mailAddress = NewAccountLoginProfileViewModel._newAccountLoginProfile.MailAddress,
                        accessTokenForWEB = AccessTokenForWEB,
                        sessionIDForWEB = SessionIDForWEB
                    });
                }
                else
                {
                    if (!await SaveDataAsync())
                    {
                        Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("",
                            "登録に失敗しました。\r\n", () =>
                            {
                                return;
                            });
                    }
                }
	        }
            // Cleared on every route, because CreateGuest leaves it set on success.
            IsConnecting = false;
        }

        /// <summary>
        /// On success it stores the login type, the guest key and the web session values that the
        /// register calls use later. It returns true with IsConnecting still set for the caller to
        /// clear. On failure it clears the flag and shows a dialog that includes the response's
        /// string form.
        /// </summary>
        public async Task<bool> CreateGuest()
        {
            IsConnecting = true;
            bool isSuccess = false;
            var guest = await _dataSyncService.CreateGuestAsync();
            if (guest.Status && guest.Data != null)
            {
                Acr.Settings.Settings.Local.Set<string>("LoginType", "Guest");
                GuestKey = guest.Data;
                SessionIDForWEB = guest.SessionID;
                AccessTokenForWEB = guest.AccessToken;
                isSuccess = true;
                return isSuccess;
            }
            IsConnecting = false;
            Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("",
                            "ゲスト作成に失敗しました。\r\n" + guest, () =>
                            {
                                return;
                            });
            return isSuccess;
        }

	    /// <summary>
	    /// Full sign-up with the profile, an optional fetus and the children, all read from the
	    /// sign-up screens' static fields. Returns true only when registration answers OK, which
	    /// includes the Forbidden-with-redirect case.
	    /// </summary>
	    public async Task<bool> RegisterAndDataSync()
		{
            var isSuccess = false;
            IsConnecting = true;

            // The profile is dereferenced while the request is built, so it must be set before
            // this call. An empty zip code or address is replaced by the configured default.
            var profile = NewAccountLoginProfileViewModel._newAccountLoginProfile;
			var baby = NewAccountBabyRegisterViewModel._newAccountBabyInfo;

			//新規SignUp用のデータ
            var userModel = new LoginProfileRequest() 
			{
                Name = profile.Name,
                ZipCode = ((string.IsNullOrEmpty(profile.ZipCode)) ? SettingsManager.Settings.ProfileInputDefaultZipCode : profile.ZipCode),
				Address = ((string.IsNullOrEmpty(profile.Address)) ? SettingsManager.Settings.ProfileInputDefaultAddress : profile.Address),
                Sex = profile.Sex,
                BirthYear = profile.BirthYear,
                BirthMonth = profile.BirthMonth,
                BirthDay = profile.BirthDay,
                IsOriginalIdRegister = false,
                UserDeliveryGenre = null
			};

			// With no baby entry, no fetus model is sent at all rather than an empty one.
			LoginFetusRequest fetusModel = new LoginFetusRequest ();
			if (baby == null) {
				fetusModel = null;
			} else {
				fetusModel.Name = baby.Name;
				fetusModel.BirthYear = baby.BirthYear;
				fetusModel.BirthMonth = baby.BirthMonth;
				fetusModel.BirthDay = baby.BirthDay;
                fetusModel.Sex = baby.Sex;
                fetusModel.ImgColor = baby.ImgColor;
			}

            if (NewAccountLoginProfileViewModel._newAccountLoginProfile != null)
		    {
                RegisterProfileAndChildrenRequest data = new RegisterProfileAndChildrenRequest()
                {
                    UserModel = userModel,
                    FetusModel = fetusModel,
                    ChildModelList = ChildListToArray()
                };

                // Authenticates with the web session ID from CreateGuest, not with an access
                // token.
                if (await RegisterAndGetAllDataAsync(data, SessionIDForWEB) == HttpResultEnum.OK)
                {
                    isSuccess = true;
                }			
			} 
			
			IsConnecting = false;
            return isSuccess;
		}

	    /// <summary>
	    /// Children-only variant used on the "14" route by SaveDataAsync. The profile is checked
	    /// for null but not sent, and the access token authenticates the call.
	    /// </summary>
	    public async Task<bool> RegisterChildrenAndDataSync()
		{
            var isSuccess = false;
            IsConnecting = true;

            var baby = NewAccountBabyRegisterViewModel._newAccountBabyInfo;
            LoginFetusRequest fetusModel = new LoginFetusRequest();
            if (baby == null)
            {
                fetusModel = null;
            }
            else
            {
                fetusModel.Name = baby.Name;
                fetusModel.BirthYear = baby.BirthYear;
                fetusModel.BirthMonth = baby.BirthMonth;
                fetusModel.BirthDay = baby.BirthDay;
                fetusModel.Sex = baby.Sex;
                fetusModel.ImgColor = baby.ImgColor;
            }

			if (NewAccountLoginProfileViewModel._newAccountLoginProfile != null)
		    {
                RegisterChildrenRequest data = new RegisterChildrenRequest()
                {
                    FetusModel = fetusModel,
                    ChildModelList = ChildListToArray()
                };

                if (await RegisterChildrenAndGetAllDataAsync(data, AccessToken) == HttpResultEnum.OK)
                {
                    isSuccess = true;
                }			
			} 
			
			IsConnecting = false;
            return isSuccess;
		}

        /// <summary>
        /// Returns null when the static list is null, and otherwise a list of converted entries
        /// that may be empty.
        /// </summary>
        public List< LoginChildRequest > ChildListToArray()
		{
			var tempArray = new List<LoginChildRequest>();
			if( NewAccountChildRegisterViewModel._childList == null )
			{
				return null;
			} 
			else 
			{
				//変換処理
				foreach (var i in NewAccountChildRegisterViewModel._childList) 
				{
					// Entries with no name are blank rows and are not sent.
					if (i.Name != null)
						tempArray.Add(ToChildRequest(i));
				}
				return tempArray;
			}
        }

        private LoginChildRequest ToChildRequest(ChildRegisterTemplateData inputData)
        {
            var data = new LoginChildRequest
            {
                Name = inputData.Name,
                Sex = inputData.Sex,
                BirthYear = inputData.BirthYear,
                BirthMonth = inputData.BirthMonth,
                BirthDay = inputData.BirthDay,
                Icon = inputData.Icon,
                ImgColor = inputData.ImgColor
            };

            return data;
        }

	    /// <summary>
	    /// Chooses the children-only call when the profile LGCode starts with "14" and Lorrimex is
	    /// not disabled, and otherwise the full sign-up, so the profile must not be null. On
	    /// success it marks the sync as succeeded, opens the main screen on the main thread and
	    /// clears the sign-up data.
	    /// </summary>
	    public async Task<bool> SaveDataAsync()
		{
			var isSuccess = false;

		    if (!string.IsNullOrEmpty(NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode) && NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode.StartsWith("14", StringComparison.OrdinalIgnoreCase) && !SettingsManager.Settings.LorrimexDisabled)
            {
		        infoRegisterRusult = await RegisterChildrenAndDataSync();
            }
            else
            {
                infoRegisterRusult = await RegisterAndDataSync();
            }
			
			if(infoRegisterRusult)
			{
				isSuccess = true;
				Settings.Local.Set<string>("SettingServiceKey_DataSyncSucceed", true+"");

				InvokeOnMainThread(() =>
				{
					ShowViewModel<MainViewModel>();
				});

				// Runs after navigation is queued; by then the register calls have already read
				// the static data.
				ResetUerTempInfo ();
			}

	        IsConnecting = false;
            return isSuccess;
		}

		///<summary>
		/// 2ユーザーの結果により、一時ストレージのユーザー情報を削除する
		///</summary>
		public  void ResetUerTempInfo()
		{
			// Clears all sign-up state so a later sign-up starts fresh. _childList is cleared in
			// place and must not be null; the counter goes back to 0 and the flags are reset.
			NewAccountLoginProfileViewModel._newAccountLoginProfile = null;
			NewAccountBabyRegisterViewModel._newAccountBabyInfo = null;
			NewAccountChildRegisterViewModel._childList.Clear ();
			NewAccountBabyRegisterViewModel._hasRegistered = false;
			NewAccountChildRegisterViewModel._initNum = 0;
			NewAccountChildRegisterViewModel.isRegister = true;
		}
	}
}
