/*
 * Keeps a screen's local data in step with the server and drives guest creation and new-account
 * registration. A sync goes from DataSync to DataSyncCore. DataSyncCore fetches the full data set
 * with the stored access token, falling back to a token refresh or re-login when the token is
 * missing or the fetch returns BadRequest. It then writes the data to the database, reschedules
 * local notifications and updates the app badge. The fetched data waits in _allInfoData between
 * the fetch and the save, so the fetch must run first. Registration reads its input from static
 * fields of the new-account view models, which ResetUerTempInfo clears after success.
 */
using GarviDor.Core.Enums;
using GarviDor.Core.Http;
using GarviDor.Core.Manager;
using GarviDor.Core.Models.Logic;
using GarviDor.Core.Services;
using GarviDor.Core.Utils;
using GarviDor.Core.Views;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Newtonsoft.Json;
using Plugin.Badge;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static GarviDor.Core.ValsatoDefine;
using static GarviDor.Core.Utils.SettingsManager;

namespace GarviDor.Core.ViewModels
{
    /// <summary>
    ///  画面データ同期基底クラス
    /// </summary>
    public abstract class BaseDataSyncViewModel<TParameter> : BaseViewModel<TParameter> where TParameter : class
    {
        /// <summary>
        /// 全量データ
        /// </summary>
        protected AllInfoData _allInfoData;

        /// <summary>
        /// 同期サービス
        /// </summary>
        protected readonly IDataSyncService _dataSyncService;

        /// <summary>
        /// Schedule Service
        /// </summary>
        protected readonly IScheduleService _scheduleService;

        /// <summary>
        /// 子供Service
        /// </summary>
        protected readonly IChildService _childService;

        /// <summary>
        /// Messenger
        /// </summary>
        protected readonly IMvxMessenger _messenger;

        /// <summary>
        /// 保る状態
        /// </summary>
        protected bool _isConnecting;

        /// <summary>
        /// 化アカ情報結果
        /// </summary>
        private bool infoRegisterRusult;

        /// <summary>
        /// コンストクラタ
        /// </summary>
        /// <param name="dataSyncService">データ同期サービス</param>
        /// <param name="scheduleService">カレンダー設定サービス</param>
        /// <param name="messenger">メッセンジャー</param>
        public BaseDataSyncViewModel(
                IDataSyncService dataSyncService,
                IScheduleService scheduleService,
                IMvxMessenger messenger)
        {
            // The child service is resolved from the MvvmCross container rather than passed in, so
            // it must be registered there before any subclass is constructed; the other three
            // services arrive as arguments.
            _dataSyncService = dataSyncService;
            _scheduleService = scheduleService;
            _childService = Mvx.Resolve<IChildService>();
            _messenger = messenger;
        }

        #region Local Settings/Global Variable

        /// <summary>
        /// LGコード
        /// </summary>
        public string LGCode
        {
            // Each of these settings properties reads from Acr local settings and returns null
            // when the key has never been written.
            get { return Acr.Settings.Settings.Local.Get<string>("LGCode", null); }
            set { Acr.Settings.Settings.Local.Set("LGCode", value.ToString()); }
        }

        /// <summary>
        /// LG共有コード
        /// </summary>
        public string BookShareCode
        {
            // The stored keys do not always match the property names: BookShareCode is kept under
            // "BookSharingCode" and LGAppTitle under "LGTitle".
            get { return Acr.Settings.Settings.Local.Get<string>("BookSharingCode", null); }
            set { Acr.Settings.Settings.Local.Set("BookSharingCode", value); }
        }

        /// <summary>
        /// event url
        /// </summary>
        public string EventUrl
        {
            get { return Acr.Settings.Settings.Local.Get<string>("EventUrl", null); }
            set { Acr.Settings.Settings.Local.Set("EventUrl", value); }
        }

        /// <summary>
        /// LGタイトル
        /// </summary>
        public string LGAppTitle
        {
            get { return Acr.Settings.Settings.Local.Get<string>("LGTitle", null); }
            set { Acr.Settings.Settings.Local.Set("LGTitle", value.ToString()); }
        }

        /// <summary>
        /// 市区町村名
        /// </summary>
        public string CityName
        {
            get { return Acr.Settings.Settings.Local.Get<string>("CityName", null); }
            set { Acr.Settings.Settings.Local.Set("CityName", value.ToString()); }
        }

        /// <summary>
        /// 郵便番号
        /// </summary>
        public string ZipCode
        {
            get { return Acr.Settings.Settings.Local.Get<string>("ZipCode", null); }
            set { Acr.Settings.Settings.Local.Set("ZipCode", value.ToString()); }
        }

        /// <summary>
        /// ゲストKEY
        /// </summary>
        public string GuestKey
        {
            get { return Acr.Settings.Settings.Local.Get<string>("CreateGuest_GuestKey", null); }
            set
            {
                // A null assignment is ignored, so GuestKey cannot be cleared through this setter
                // and the last stored key stays in settings.
                if (value != null)
                {
                    Acr.Settings.Settings.Local.Set("CreateGuest_GuestKey", value.ToString());
                }
            }
        }

        /// <summary>
        /// アクセストークン
        /// </summary>
        public string AccessToken
        {
            // The access tokens and the web session ID go through _secretDataUtil instead of plain
            // local settings, and their setters follow the same rule of ignoring null.
            get { return _secretDataUtil.Get("SecretData_AccessToken"); }
            set
            {
                if (value != null)
                {
                    _secretDataUtil.Set("SecretData_AccessToken", value.ToString());
                }
            }
        }

        /// <summary>
        /// WEBアクセストークン
        /// </summary>
        public string AccessTokenForWEB
        {
            get { return _secretDataUtil.Get("SecretData_AccessTokenForWEB"); }
            set
            {
                if (value != null)
                {
                    _secretDataUtil.Set("SecretData_AccessTokenForWEB", value.ToString());
                }
            }
        }

        /// <summary>
        /// WEBセッションID
        /// </summary>
        public string SessionIDForWEB
        {
            get { return _secretDataUtil.Get("SecretData_SessionIDForWEB"); }
            set
            {
                if (value != null)
                {
                    _secretDataUtil.Set("SecretData_SessionIDForWEB", value.ToString());
                }
            }
        }

        /// <summary>
        /// 保る状態
        /// </summary>
        public bool IsConnecting
        {
            get { return this._isConnecting; }
            set
            {
                // Raising the change lets bound views show their busy state; the sync and
                // registration methods set this true at the start and false before returning,
                // except that CreateGuest leaves it true on success for its caller to reset.
                _isConnecting = value;
                RaisePropertyChanged(() => IsConnecting);
            }
        }

        /// <summary>
        /// アクセストークン存在するかどうか
        /// </summary>
        /// <returns>true存在する、false存在しない</returns>
        public bool ExistAccessToken()
        {
            // An empty string counts as no token, the same test DataSyncCore uses to skip straight
            // to the refresh path.
            return !string.IsNullOrEmpty(AccessToken);
        }

        #endregion

        #region DataSync

        /// <summary>
        /// 同期を行う
        /// </summary>
        /// <returns>リザルト</returns>
        /// <param name="syncType">sync type</param>
        public virtual async Task<HttpResultEnum> DataSync(SyncTypeEnum syncType = SyncTypeEnum.ForceSync)
        {
            // The shared DataSyncManager instance receives this view model and the sync type, with
            // ForceSync as the default; the fetch-and-save steps themselves are in DataSyncCore.
            return await DataSyncManager.GetInstance().Sync<TParameter>(this, syncType);
        }

        /// <summary>
        /// Datas the sync core.
        /// </summary>
        /// <returns>The sync core.</returns>
        public virtual async Task<HttpResultEnum> DataSyncCore()
        {
            IsConnecting = true;
            bool isSendTokenExpire = false;
            // With no stored token the first fetch is skipped and the refresh-or-login path runs
            // directly.
            if (string.IsNullOrEmpty(AccessToken))
            {
                isSendTokenExpire = true;
            }
            else
            {
                var result = await GetAllDataAsync(AccessToken);
                // BadRequest is the one fetch failure that triggers a retry through token refresh;
                // Unauthorized, InternalServerError and any other code go back to the caller
                // unchanged.
                if (result == HttpResultEnum.BadRequest)
                {
                    isSendTokenExpire = true;
                }
                else if (result != HttpResultEnum.OK)
                {
                    IsConnecting = false;
                    return result;
                }
            }

            // DataSyncRefreshAccessTokenAndAllData refreshes or re-obtains AccessToken and then
            // fetches again, so on success _allInfoData holds the result of that second fetch.
            if (isSendTokenExpire)
            {
                var result = await DataSyncRefreshAccessTokenAndAllData();
                if (result != HttpResultEnum.OK)
                {
                    IsConnecting = false;
                    return result;
                }
            }

            // _allInfoData is not reset before fetching, so when a fetch reports OK without
            // replacing it (the Forbidden-with-redirect case in GetAllDataAsync), whatever an
            // earlier fetch left here is saved again.
            if (_allInfoData != null)
            {
                SaveDataSyncData();

                // 胎児・子どもの週齢、月齢取得
                SaveGADimension();
            }

            // The flag is stored as the string "True" from bool.ToString(), and it is written
            // whenever the fetch steps reported OK, even if _allInfoData was null.
            Acr.Settings.Settings.Local.Set("SettingServiceKey_DataSyncSucceed", true.ToString());


            // バッチ表示件数取得
            InvokeOnMainThread(async () =>
            {
                // The badge update is queued on the main thread and not awaited, so DataSyncCore
                // returns OK before it finishes; any exception it throws, including from the badge
                // request, is swallowed here.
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
        /// リフレッシュアクセストークン
        /// </summary>
        /// <returns>result 200, 400(use cache ,nonConnect) ,401 , 500(use refreshtoken, go to loginpage), 999</returns>
        public async Task<HttpResultEnum> DataSyncRefreshAccessTokenAndAllData()
        {
            // リフレッシュアクセストークン
            var refreshTokenResult = await RefreshAccessTokenAsync(SessionIDForWEB, AccessTokenForWEB, AccessToken);
            // A failed refresh or login stops here with its own code, and no second fetch is made.
            if (refreshTokenResult != HttpResultEnum.OK)
            {
                return refreshTokenResult;
            }

            // 全情報取得
            var allInfoResult = await GetAllDataAsync(AccessToken);
            // AccessToken is read again after the refresh, so this fetch used any new token the
            // refresh stored; a failure here is passed back unchanged.
            if (allInfoResult != HttpResultEnum.OK)
            {
                return allInfoResult;
            }

            return HttpResultEnum.OK;
        }

        /// <summary>
        /// バッジ合計数量取得して
        /// </summary>
        /// <returns>The badge total.</returns>
        public async Task<HttpResultEnum> UpdateBadgeTotal()
        {
            // Builds one BadgeTotalRequest per notification and sends them to the server for a
            // total. The app badge is set twice: first from a local count, then from the server
            // total if that request succeeds.
            var datalist = new List<NotificationGroup>();
            var badgeRequest = new List<BadgeTotalRequest>();
            int badgeNumber = 0;
            ReadResult<List<NotificationGroup>> readResult;

            // A failed read leaves datalist empty, so no requests are built, but the local badge
            // count and the server call still run.
            readResult = TryReadDB(
                     () => _scheduleService.GetNotificationList());

            if (readResult.Success)
            {
                datalist = readResult.Value;
            }

            if (datalist != null && datalist.Count() > 0)
            {
                foreach (var items in datalist)
                {
                    // Each NotificationGroup is enumerated as a set of notifications, and every
                    // count below looks only within the current group.
                    foreach (var content in items)
                    {
                        var itemRequest = new BadgeTotalRequest();
                        // Every notification produces one request, even when several share a type.
                        // For example, a group with three unread Graphic entries, two for child 5
                        // and one for child 7, yields three requests with counts 2, 2 and 1.
                        switch (content.NotificationType)
                        {
                            case (int)ValsatoDefine.NotificationType.Article:
                                itemRequest.BadgeType = ValsatoDefine.MenuType.News;
                                // Article and Vaccination count every unread entry in the group,
                                // whatever its type.
                                itemRequest.BadgeNumber = items.Count(obj => !obj.HaveRead);
                                break;
                            case (int)ValsatoDefine.NotificationType.Graphic:
                                itemRequest.BadgeType = ValsatoDefine.MenuType.Graphic;
                                itemRequest.ItemID = content.ChildId;
                                itemRequest.BadgeNumber = items.Count(obj => obj.NotificationType == (int)ValsatoDefine.NotificationType.Graphic
                                                                    && obj.HaveRead == false
                                                                    && obj.ChildId == content.ChildId);

                                break;
                            case (int)ValsatoDefine.NotificationType.GraphicNote:  //下痢・嘔吐線表
                                itemRequest.BadgeType = ValsatoDefine.MenuType.Graphic;
                                itemRequest.ItemID = content.ChildId;
                                itemRequest.BadgeNumber = items.Count(obj => obj.NotificationType == (int)ValsatoDefine.NotificationType.GraphicNote
                                                                    && obj.HaveRead == false
                                                                    && obj.ChildId == content.ChildId);
                                break;
                            case (int)ValsatoDefine.NotificationType.QA:
                                itemRequest.BadgeType = ValsatoDefine.MenuType.JudgeMent;
                                // QA badges are keyed by ForeignID and count the unread entries in
                                // the group with the same ForeignID, of any type.
                                itemRequest.ItemID = content.ForeignID;
                                itemRequest.BadgeNumber = items.Count(obj => obj.HaveRead == false
                                                                    && obj.ForeignID == content.ForeignID);
                                break;
                            case (int)ValsatoDefine.NotificationType.Vaccination:
                                itemRequest.BadgeType = ValsatoDefine.MenuType.Vaccination;
                                itemRequest.BadgeNumber = items.Count(obj => obj.HaveRead == false);
                                break;
                            case (int)ValsatoDefine.NotificationType.ShareSchedule:
                                itemRequest.BadgeType = ValsatoDefine.MenuType.ShareBook;
                                itemRequest.BadgeNumber = items.Count(obj => obj.NotificationType == (int)ValsatoDefine.NotificationType.ShareSchedule && obj.HaveRead == false);
                                break;
                            case (int)ValsatoDefine.NotificationType.SharePage:
                                itemRequest.BadgeType = ValsatoDefine.MenuType.ShareBook;
                                itemRequest.BadgeNumber = items.Count(obj => obj.NotificationType == (int)ValsatoDefine.NotificationType.SharePage && obj.HaveRead == false);
                                break;
                            default:
                                break;
                        }

                        badgeRequest.Add(itemRequest);
                    }
                }
            }
            if (badgeRequest.Count() > 0)
            {
                // For every type other than JudgeMent and Graphic, the list is cut to the first
                // request of that type: all requests of the type are removed and the first is
                // added back at the end. JudgeMent and Graphic keep one request per notification,
                // so repeated IDs appear more than once.
                var removeMonthList = badgeRequest.Where(obj => obj.BadgeType != ValsatoDefine.MenuType.JudgeMent && obj.BadgeType != ValsatoDefine.MenuType.Graphic).GroupBy(obj => obj.BadgeType);
                foreach (var obj in removeMonthList)
                {
                    if (obj.First() != null)
                    {
                        badgeRequest.RemoveAll(s => s.BadgeType == obj.First().BadgeType);
                        badgeRequest.Add(obj.First());
                    }
                }
            }

            InvokeOnMainThread(() =>
            {
                // The local figure is the service's unread count plus the city count, which is
                // kept as a string setting and read with "0" as its default.
                badgeNumber = _scheduleService.GetNotReadCount() + int.Parse(Acr.Settings.Settings.Local.Get(SettingServiceKey_CityCount, 0.ToString()));
                CrossBadge.Current.ClearBadge();
                CrossBadge.Current.SetBadge(badgeNumber);
            });

            BadgeTotalResponse result = null;
            // The server call is made even when no requests were built, in which case it sends an
            // empty list.
            result = await _dataSyncService.BadgeTotalAsync(AccessToken, badgeRequest);
            // Only a successful response with data replaces the local count; otherwise the local
            // figure stays, and the method still returns OK.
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
        /// アクセストークンリフレッシュ処理
        /// </summary>
        /// <returns>The access token async.</returns>
        /// <param name="sessionID">Session I.</param>
        /// <param name="accessTokenForWeb">Access token for web.</param>
        /// <param name="accessToken">アクセストークン</param>
        protected virtual async Task<HttpResultEnum> RefreshAccessTokenAsync(string sessionID, string accessTokenForWeb, string accessToken = null)
        {
            // With no app token, the web session ID and web token are used to log in; with a
            // token, it is refreshed instead.
            if (string.IsNullOrEmpty(accessToken))
            {
                // Both web values empty means there is nothing to log in with, which is reported
                // as Unauthorized.
                if (string.IsNullOrEmpty(sessionID) && string.IsNullOrEmpty(accessTokenForWeb))
                {
                    return HttpResultEnum.Unauthorized;
                }
                else
                {
                    // WEBでログインする
                    var loginResult = await _dataSyncService.LoginAsync(sessionID, accessTokenForWeb);
                    if (!loginResult.Status)
                    {
                        // OtherError from the login maps to Unauthorized, and any other error code
                        // maps to InternalServerError.
                        if (loginResult.ErrorCode.Equals(ValsatoBaseResponse.OtherError))
                        {
                            return HttpResultEnum.Unauthorized;
                        }
                        return HttpResultEnum.InternalServerError;
                    }
                    else
                    {
                        // A successful login without data leaves AccessToken as it was and still
                        // returns OK.
                        if (loginResult.Data != null)
                        {
                            AccessToken = loginResult.Data.AccessToken;
                        }
                    }
                }
            }
            else
            {
                // トークンリフレッシュ
                var refreshResult = await _dataSyncService.RefreshTokenAsync(accessToken);
                if (!refreshResult.Status)
                {
                    // When the refresh fails and a guest key exists, a guest login is tried
                    // instead, and the refresh error code is not examined.
                    if (!string.IsNullOrEmpty(GuestKey))
                    {
                        // GuestKeyがあればゲストのログインする。
                        var requestData = new GuestLoginRequest
                        {
                            Token = GuestKey
                        };

                        // The guest login sends the stored guest key as its token, and its error
                        // mapping matches the web login above.
                        var resultData = await _dataSyncService.GuestLoginAsync(requestData);
                        if (!resultData.Status)
                        {
                            if (resultData.ErrorCode.Equals(ValsatoBaseResponse.OtherError))
                            {
                                return HttpResultEnum.Unauthorized;
                            }
                            return HttpResultEnum.InternalServerError;
                        }
                        else
                        {
                            if (resultData.Data != null)
                            {
                                AccessToken = resultData.Data.AccessToken;
                            }
                        }

                    }
                    else
                    {
                        // WEBにログインしない。
                        if (refreshResult.ErrorCode.Equals(BaseResponse.BadRequest))
                        {
                            return HttpResultEnum.BadRequest;
                        }
                        // Without a guest key, a BadRequest refresh error is passed up as
                        // BadRequest and anything else as InternalServerError.
                        return HttpResultEnum.InternalServerError;
                    }
                }

                // This check also runs after the guest-login branch, so a token carried in the
                // refresh response would replace the one the guest login just stored.
                if (refreshResult.Data != null && !string.IsNullOrEmpty(refreshResult.Data.AccessToken))
                {
                    AccessToken = refreshResult.Data.AccessToken;
                }
            }
            return HttpResultEnum.OK;
        }

        /// <summary>
        /// 全情報取得
        /// </summary>
        /// <returns>The all data async.</returns>
        /// <param name="accessToken">Access token.</param>
        protected async Task<HttpResultEnum> GetAllDataAsync(string accessToken)
        {
            var httpResult = await _dataSyncService.GetAllData(accessToken);

            if (!httpResult.Status)
            {
                // Only the Unauthorized case calls RestoreAllData; BadRequest and the other
                // failures leave _allInfoData as it was.
                if (httpResult.ErrorCode == BaseResponse.Unauthorized)
                {
                    // 元々にあるデータに戻す
                    RestoreAllData();
                    return HttpResultEnum.Unauthorized;
                }
                else if (httpResult.ErrorCode == BaseResponse.BadRequest)
                {
                    // BadRequest is kept distinct because DataSyncCore uses it as the signal to
                    // refresh the token and fetch again.
                    return HttpResultEnum.BadRequest;
                }
                else if (httpResult.ErrorCode == BaseResponse.Forbidden && !string.IsNullOrEmpty(httpResult.RedirectUrl))
                {
                    //退会ログインで、復帰されたら、RedirectUrlを保存する
                    Acr.Settings.Settings.Local.Set("ElretixCloseComfirm", httpResult.RedirectUrl);
                    // A Forbidden response with a redirect URL stores the URL and reports OK
                    // without touching _allInfoData, so callers carry on as after a normal fetch.
                    return HttpResultEnum.OK;
                }

                // Any other failure, including Forbidden without a redirect URL, becomes
                // InternalServerError.
                return HttpResultEnum.InternalServerError;
            }
            else
            {
                // The fetched data replaces _allInfoData here. Writing it to the database
                // happens later, in DataSyncCore.
                _allInfoData = httpResult.Data;

                // ユーザー情報を格納する。
                if (_allInfoData != null)
                {
                    // SaveUserData also registers remote notifications when the push switch is on
                    // and the response carries a user ID.
                    SaveUserData(_allInfoData.UserLGInfo);
                }

                return HttpResultEnum.OK;
            }
        }

        /// <summary>
        /// 子供登録と全情報取得を行う
        /// </summary>
        /// <returns>The children and get all data async.</returns>
        /// <param name="data">Data.</param>
        /// <param name="accessToken">Access token.</param>
        protected async Task<HttpResultEnum> RegisterChildrenAndGetAllDataAsync(RegisterChildrenRequest data, string accessToken)
        {
            // Uses the same error mapping as GetAllDataAsync; unlike it, a success here also
            // stores the token from the response and saves the data to the database and settings
            // within this method.
            var httpResult = await _dataSyncService.RegisterChildrenAndGetAllData(data, accessToken);

            if (!httpResult.Status)
            {
                if (httpResult.ErrorCode == BaseResponse.Unauthorized)
                {
                    // 元々にあるデータに戻す
                    RestoreAllData();
                    return HttpResultEnum.Unauthorized;
                }
                else if (httpResult.ErrorCode == BaseResponse.BadRequest)
                {
                    return HttpResultEnum.BadRequest;
                }
                else if (httpResult.ErrorCode == BaseResponse.Forbidden && !string.IsNullOrEmpty(httpResult.RedirectUrl))
                {
                    //退会ログインで、復帰されたら、RedirectUrlを保存する
                    Acr.Settings.Settings.Local.Set("ElretixCloseComfirm", httpResult.RedirectUrl);
                    return HttpResultEnum.OK;
                }

                return HttpResultEnum.InternalServerError;
            }
            else
            {
                _allInfoData = httpResult.Data;

                // The token from the registration response replaces the stored one, so later calls
                // use the new account's token; the setter ignores null.
                if (_allInfoData != null)
                {
                    // 取得したトークンをローカルに保存する
                    AccessToken = _allInfoData.UserLGInfo.AccessToken;

                    // ユーザー情報を格納する。
                    SaveUserData(_allInfoData.UserLGInfo);

                    // データ同期情報を格納する。
                    SaveDataSyncData();

                    // 胎児・子どもの週齢、月齢取得
                    SaveGADimension();
                }

                return HttpResultEnum.OK;
            }
        }

        /// <summary>
        /// 会員登録を含む全情報取得
        /// </summary>
        /// <returns>The and get all data async.</returns>
        /// <param name="data">Data.</param>
        /// <param name="sessionID">Session identifier.</param>
        protected async Task<HttpResultEnum> RegisterAndGetAllDataAsync(RegisterProfileAndChildrenRequest data, string sessionID)
        {
            // Registers the profile and children under the web session ID instead of an access
            // token; the error handling and the saves after success match
            // RegisterChildrenAndGetAllDataAsync.
            var httpResult = await _dataSyncService.RegisterAndGetAllData(data, sessionID);

            if (!httpResult.Status)
            {
                if (httpResult.ErrorCode == BaseResponse.Unauthorized)
                {
                    // 元々にあるデータに戻す
                    RestoreAllData();
                    return HttpResultEnum.Unauthorized;
                }
                else if (httpResult.ErrorCode == BaseResponse.BadRequest)
                {
                    return HttpResultEnum.BadRequest;
                }
                else if (httpResult.ErrorCode == BaseResponse.Forbidden && !string.IsNullOrEmpty(httpResult.RedirectUrl))
                {
                    //退会ログインで、復帰されたら、RedirectUrlを保存する
                    Acr.Settings.Settings.Local.Set("ElretixCloseComfirm", httpResult.RedirectUrl);
                    return HttpResultEnum.OK;
                }

                return HttpResultEnum.InternalServerError;
            }
            else
            {
                _allInfoData = httpResult.Data;

                if (_allInfoData != null)
                {
                    // 取得したトークンをローカルに保存する
                    AccessToken = _allInfoData.UserLGInfo.AccessToken;

                    // ユーザー情報を格納する。
                    SaveUserData(_allInfoData.UserLGInfo);

                    // データ同期情報を格納する。
                    SaveDataSyncData();

                    // 胎児・子どもの週齢、月齢取得
                    SaveGADimension();
                }
                return HttpResultEnum.OK;
            }
        }

        /// <summary>
        /// ユーザー情報を取る。
        /// </summary>
        /// <param name="data">Data.</param>
        public void SaveUserData(UserLGInfo data)
        {
            // Each field overwrites its setting only when non-empty, so an empty value in a
            // response keeps the previously stored one.
            if (!string.IsNullOrEmpty(data.LGCode))
            {
                LGCode = data.LGCode;
            }

            if (!string.IsNullOrEmpty(data.LGAppTitle))
            {
                LGAppTitle = data.LGAppTitle;
            }

            //市区町村名
            if (!string.IsNullOrEmpty(data.CityName))
            {
                CityName = data.CityName;
            }

            //郵便番号
            if (!string.IsNullOrEmpty(data.ZipCode))
            {
                ZipCode = data.ZipCode;
            }
            // The user ID and both flags are written together, and only when a user ID is present;
            // the flags are stored as "True" or "False" strings.
            if (!string.IsNullOrEmpty(data.UserID))
            {
                Acr.Settings.Settings.Local.Set("SettingServiceKey_UserID", data.UserID);
                Acr.Settings.Settings.Local.Set("SettingServiceKey_IsDefaultTitle", data.IsDefaultTitle.ToString());
                Acr.Settings.Settings.Local.Set("SettingServiceKey_IsMyMeByoRegistered", data.IsMyMeByoRegistered.ToString());
            }
            // Remote notifications are registered only when the push switch is on and a user ID
            // came back.
            if (_notificationUtil.GetPushSwitchValue() && !string.IsNullOrEmpty(data.UserID))
            {
                _notificationUtil.RegisterRemoteNotification();
            }
        }

        /// <summary>
        /// データ同期の場合、DBに保存需要があるわけのデータを取る。
        /// </summary>
        /// <returns>成功したかどうか。</returns>
        protected bool SaveDataSyncData()
        {
            // Returns TryWriteDB's result for the whole save; local notifications are rebuilt only
            // after a successful write, because RegistAllLocalNotification reads its list back
            // through the schedule service.
            var dbSavedResult = TryWriteDB(() =>
            {
                SaveAllData();
            });

            if (dbSavedResult)
            {
                RegistAllLocalNotification();

            }
            return dbSavedResult;
        }

        /// <summary>
        /// 保存する
        /// </summary>
        protected virtual void SaveAllData()
        {
            // The base version passes the whole _allInfoData with the LG code from settings, so
            // SaveUserData must already have stored any new LG code for it to be used here.
            TryWriteDB(() =>
            {
                _dataSyncService.SaveAllData(_allInfoData, LGCode);
            });
        }

        /// <summary>
        /// Saves the GA dimension.
        /// </summary>
        protected void SaveGADimension()
        {

            // 出産予定日取得
            Age age1 = _childService.GetChildGADimension(ChildType.Fetal);
            // Every caller in this class runs this after SaveDataSyncData.
            Age age2 = _childService.GetChildGADimension(ChildType.Baby);

            // For a baby aged 1 year 3 months the stored text is "1歳3か月"; with no baby it is
            // empty, and with no fetus the fetal week setting is "0".
            var data = age2 != null ? string.Format("{0}歳{1}か月", age2.Years, age2.Months) : string.Empty;
            Acr.Settings.Settings.Local.Set("FetusDimension", age1 == null ? "0" : age1.PregnancyWeeks.ToString());
            Acr.Settings.Settings.Local.Set("ChildDimension", data);
        }

        /// <summary>
        /// ローカル通知を登録する
        /// </summary>
        private void RegistAllLocalNotification()
        {
            // With push switched off, nothing is cancelled or scheduled, so any existing local
            // notifications remain.
            if (!_notificationUtil.GetPushSwitchValue())
            {
                return;
            }
            PushSettingParam param = _notificationUtil.GetLocalNotificationParam();

            ReadResult<List<LocalNotificationParam>> readResult = TryReadDB(() =>
            {
                return _scheduleService.GetNotificationParamList(param);
            });

            // All scheduled local notifications are cancelled before the new list is registered,
            // so the set matches the latest read; a failed read registers null after the cancel.
            _notificationUtil.CancelAllLocalNotification();

            if (readResult.Success)
            {
                _notificationUtil.RegistAllLocalNotification(readResult.Value);
            }
            else
            {
                _notificationUtil.RegistAllLocalNotification(null);
            }
        }

        /// <summary>
        /// Cancel Local Notification
        /// </summary>
        protected void CancelAllLocalNotification()
        {
            // Unlike RegistAllLocalNotification, this cancels whether or not the push switch is
            // on.
            _notificationUtil.CancelAllLocalNotification();
        }

        /// <summary>
        /// Cancel Remote Notification
        /// </summary>
        protected void CancelRemoteNotification()
        {
            _notificationUtil.CancelRemoteNotification();
        }


        /// <summary>
        /// 併用LG情報取得処理
        /// </summary>
        /// <returns>The IDC oop earation info list.</returns>
        /// <param name="bodyRequest">Body request.</param>
        public async Task<bool> GetIDCooperationInfoList(IDCooperationRequest bodyRequest)
        {
            // The result goes straight into settings, and a failed call leaves any earlier saved
            // list in place.
            var httpResult = await _dataSyncService.GetIDCoopearationListAsync(bodyRequest, AccessToken);
            if (httpResult.Status)
            {
                // DBに保存する処理無くて、直接にプリファンスに保存する
                Acr.Settings.Settings.Local.Set("SaveCooperationListKey", httpResult.Data);
            }
            return httpResult.Status;
        }

        /// <summary>
        /// ゲストログインする
        /// </summary>
        /// <returns>The account login.</returns>
        /// <param name="isFromExistAccountButton">isFromExistAccountButton</param>
        public async Task GuestAccountLogin(bool isFromExistAccountButton = false)
        {

            // CreateGuest leaves IsConnecting true on success; it is reset at the end of this
            // method whichever branch runs.
            if (await CreateGuest())
            {
                // Show Profile View
                if (isFromExistAccountButton)
                {
                    // Coming from the existing-account button, the profile screen receives the web
                    // token and session ID just stored by CreateGuest, and registration is left to
                    // that screen.
                    Mvx.Resolve<IMvxNavigationService>().Navigate<NewAccountLoginProfileViewModel, NewAccountLoginProfileViewModel.NewAccountLoginProfileParam>(
                    new NewAccountLoginProfileViewModel.NewAccountLoginProfileParam()
                    {
                        accessTokenForWEB = AccessTokenForWEB,
                        sessionIDForWEB = SessionIDForWEB
                    }
                    );
                }
                else
                {
                    // An LG code starting with "14" goes to the web profile screen when
                    // LorrimexDisabled is false. SaveDataAsync checks the same condition to choose
                    // between child-only and full registration, so the two checks must stay the
                    // same.
                    if (!string.IsNullOrEmpty(NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode) &&
                    NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode.StartsWith("14", StringComparison.OrdinalIgnoreCase) &&
                    !SettingsManager.Settings.LorrimexDisabled
                    )
                    {
                        Mvx.Resolve<IMvxNavigationService>().Navigate<LoginProfileWebViewModel, LoginProfileWebViewModel.LoginProfileParam>(
                            new LoginProfileWebViewModel.LoginProfileParam()
                            {
                                name = NewAccountLoginProfileViewModel._newAccountLoginProfile.Name,
                                zipCode = NewAccountLoginProfileViewModel._newAccountLoginProfile.ZipCode,
                                gender = NewAccountLoginProfileViewModel._newAccountLoginProfile.Sex,
                                birthDayTime = NewAccountLoginProfileViewModel._newAccountLoginProfile.BirthDayTime,
                                address = NewAccountLoginProfileViewModel._newAccountLoginProfile.Address,
                                mailAddress = NewAccountLoginProfileViewModel._newAccountLoginProfile.MailAddress,
                                accessTokenForWEB = AccessTokenForWEB,
                                sessionIDForWEB = SessionIDForWEB
                            }
                            );
                    }
                    else
                    {
                        // Other LG codes register directly from the entered profile; on success
                        // SaveDataAsync navigates to the main screen itself, so only failure is
                        // handled here.
                        if (!await SaveDataAsync())
                        {
                            Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", $"登録に失敗しました。\r\n", () => { });
                        }
                    }
                }
            }
            // This runs even when CreateGuest failed, although CreateGuest has already reset the
            // flag in that case.
            IsConnecting = false;
        }

        /// <summary>
        /// ゲスト作成する
        /// </summary>
        /// <returns>作成出来る状態</returns>
        public async Task<bool> CreateGuest()
        {
            IsConnecting = true;
            bool isSuccess = false;

            var result = await _dataSyncService.CreateGuestAsync();
            // A success without data counts as failure. On success the login type is set to Guest,
            // and the guest key, web session ID and web token are stored for the later
            // registration steps.
            if (result.Status && result.Data != null)
            {
                Acr.Settings.Settings.Local.Set("LoginType", "Guest");
                GuestKey = result.Data;
                SessionIDForWEB = result.SessionID;
                AccessTokenForWEB = result.AccessToken;
                isSuccess = true;
            }
            else
            {
                IsConnecting = false;
                // The failure dialog appends the response object's string form to the message.
                Mvx.Resolve<IDialogUtil>().ShowConfirmDialog("", $"ゲスト作成に失敗しました。\r\n" + result, () => { });
            }
            return isSuccess;
        }

        /// <summary>
        /// 新アカウントを登録してデータ同期を行う。
        /// </summary>
        public async Task<bool> RegisterAndDataSync()
        {
            bool isSuccess = false;

            IsConnecting = true;

            // Registration input comes from static fields filled by the new-account screens, which
            // ResetUerTempInfo clears after success.
            var userInput = NewAccountLoginProfileViewModel._newAccountLoginProfile;
            var childFetalInput = NewAccountBabyRegisterViewModel._newAccountBabyInfo;
            //会員登録

            var profileData = new LoginProfileRequest
            {
                Name = userInput.Name,
                ZipCode = string.IsNullOrEmpty(userInput.ZipCode) ? SettingsManager.Settings.ProfileInputDefaultZipCode : userInput.ZipCode,
                Address = string.IsNullOrEmpty(userInput.Address) ? SettingsManager.Settings.ProfileInputDefaultAddress : userInput.Address,
                Sex = userInput.Sex,
                BirthYear = userInput.BirthYear,
                BirthMonth = userInput.BirthMonth,
                BirthDay = userInput.BirthDay,
                IsOriginalIdRegister = false,
                UserDeliveryGenre = null
            };

            // An absent fetus entry sends FetusModel as null rather than as an empty object.
            LoginFetusRequest childrenFetalInfoData = new LoginFetusRequest();
            if (childFetalInput != null)
            {
                childrenFetalInfoData = new LoginFetusRequest
                {
                    Name = childFetalInput.Name,
                    BirthYear = childFetalInput.BirthYear,
                    BirthMonth = childFetalInput.BirthMonth,
                    BirthDay = childFetalInput.BirthDay,
                    Sex = childFetalInput.Sex,
                    ImgColor = childFetalInput.ImgColor,
                };
            }
            else
            {
                childrenFetalInfoData = null;
            }

            // Without a profile, no request is sent and the method returns false.
            if (NewAccountLoginProfileViewModel._newAccountLoginProfile != null)
            {
                RegisterProfileAndChildrenRequest data = new RegisterProfileAndChildrenRequest
                {
                    UserModel = profileData,
                    FetusModel = childrenFetalInfoData,
                    ChildModelList = ChildListToArray()
                };

                // Goes through the web session ID; success means RegisterAndGetAllDataAsync
                // reported OK, which also covers its Forbidden-with-redirect case.
                var requestResult = await RegisterAndGetAllDataAsync(data, SessionIDForWEB);
                if (requestResult == HttpResultEnum.OK)
                {
                    isSuccess = true;
                }
            }

            IsConnecting = false;

            return isSuccess;
        }

        /// <summary>
        ///　子供登録とデータ同期を行う。
        /// </summary>
        /// <returns>The children and data sync.</returns>
        public async Task<bool> RegisterChildrenAndDataSync()
        {
            bool isSuccess = false;

            IsConnecting = true;

            // Builds the request the same way as RegisterAndDataSync but without the profile part,
            // and sends it with the current access token.
            var childFetalInput = NewAccountBabyRegisterViewModel._newAccountBabyInfo;

            LoginFetusRequest childrenFetalInfoData = new LoginFetusRequest();
            if (childFetalInput != null)
            {
                childrenFetalInfoData = new LoginFetusRequest
                {
                    Name = childFetalInput.Name,
                    BirthYear = childFetalInput.BirthYear,
                    BirthMonth = childFetalInput.BirthMonth,
                    BirthDay = childFetalInput.BirthDay,
                    Sex = childFetalInput.Sex,
                    ImgColor = childFetalInput.ImgColor,
                };
            }
            else
            {
                childrenFetalInfoData = null;
            }

            // A stored profile is still required here even though it is not sent.
            if (NewAccountLoginProfileViewModel._newAccountLoginProfile != null)
            {
                RegisterChildrenRequest data = new RegisterChildrenRequest
                {
                    FetusModel = childrenFetalInfoData,
                    ChildModelList = ChildListToArray()
                };

                var requestResult = await RegisterChildrenAndGetAllDataAsync(data, AccessToken);
                if (requestResult == HttpResultEnum.OK)
                {
                    isSuccess = true;
                }
            }

            IsConnecting = false;

            return isSuccess;
        }

        /// <summary>
        /// 子供リストを配列に変化する
        /// </summary>
        /// <returns>The list to array.</returns>
        public List<LoginChildRequest> ChildListToArray()
        {
            // Returns null, not an empty list, when the child list is null; entries with a null
            // Name are skipped, so three entries with one unnamed yield two requests.
            List<LoginChildRequest> list = new List<LoginChildRequest>();

            if (NewAccountChildRegisterViewModel._childList == null)
            {
                return null;
            }

            foreach (var item in NewAccountChildRegisterViewModel._childList)
            {
                if (item.Name != null)
                {
                    list.Add(ToChildRequest(item));
                }
            }
            return list;
        }

        /// <summary>
        /// 変換ChildRegisterTemplateData-》ChildRegisterInfo
        /// </summary>
        /// <returns>The child request.</returns>
        /// <param name="inputData">Input data.</param>
        private LoginChildRequest ToChildRequest(ChildRegisterTemplateData inputData)
        {
            // A field-by-field copy with no validation or defaults.
            return new LoginChildRequest
            {
                Name = inputData.Name,
                Sex = inputData.Sex,
                BirthYear = inputData.BirthYear,
                BirthMonth = inputData.BirthMonth,
                BirthDay = inputData.BirthDay,
                Icon = inputData.Icon,
                ImgColor = inputData.ImgColor
            };
        }

        /// <summary>
        /// データ保存
        /// </summary>
        /// <returns>The data async.</returns>
        public async Task<bool> SaveDataAsync()
        {
            bool result = false;

            // The child-only branch sends the current AccessToken, while the full branch sends
            // SessionIDForWEB.
            if (!string.IsNullOrEmpty(NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode) &&
                    NewAccountLoginProfileViewModel._newAccountLoginProfile.LGCode.StartsWith("14", StringComparison.OrdinalIgnoreCase) &&
                    !SettingsManager.Settings.LorrimexDisabled
               )
            {
                // The result is kept in a field as well as used below.
                infoRegisterRusult = await RegisterChildrenAndDataSync();
            }
            else
            {
                infoRegisterRusult = await RegisterAndDataSync();
            }

            // On success the sync flag is set, navigation to the main screen is queued on the main
            // thread, and the static registration state is cleared, in that order.
            if (infoRegisterRusult)
            {
                result = true;
                Acr.Settings.Settings.Local.Set("SettingServiceKey_DataSyncSucceed", true.ToString());
                InvokeOnMainThread(() => Mvx.Resolve<IMvxNavigationService>().Navigate<MainViewModel>());
                ResetUerTempInfo();
            }
            IsConnecting = false;

            return result;
        }

        /// <summary>
        /// 新規登録の一時的データをクリールする
        /// </summary>
        public void ResetUerTempInfo()
        {
            // The profile and fetus input are set to null, but the child list is emptied in place,
            // so ChildListToArray returns an empty list next time rather than null; both flags are
            // reset as well.
            NewAccountLoginProfileViewModel._newAccountLoginProfile = null;
            NewAccountBabyRegisterViewModel._newAccountBabyInfo = null;
            NewAccountChildRegisterViewModel._childList.Clear();
            NewAccountBabyRegisterViewModel._hasRegistered = false;
            NewAccountChildRegisterViewModel.isRegister = true;
        }
        #endregion
    }
}
