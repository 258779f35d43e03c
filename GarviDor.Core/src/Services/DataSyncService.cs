/*
 * Wraps the app's web API calls and the local SQLite copy of the user's data. The public async
 * methods each call one endpoint through GetResponseAsync and turn the raw result into a typed
 * response object, while SaveAllData replaces the local tables with one full server snapshot.
 * GetResponseAsync is the single HTTP path: it adds the app and user-agent headers, the optional
 * AccessToken header and session_id cookie, and reports status, body, reason phrase and parsed
 * Set-Cookie values instead of throwing. Most typed calls then follow one ladder: a 200 whose body
 * parses is returned with Status true, a body that won't parse gives Status false and the message
 * JsonError, chosen error statuses map to ErrorCode values, and some methods fall back to whatever
 * error body the server sent. One HttpClient and handler are static and shared by all instances,
 * while each instance gets its own database connection from the injected factory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GarviDor.Core.Http;
using System.Net.Http;
using System.Threading.Tasks;
using GarviDor.Core.Database;
using MvvmCross.Plugins.Sqlite;
using System.Net;
using GarviDor.Core.Utils;
using GarviDor.Core.Models.Logic;
using MvvmCross.Plugins.Messenger;
using GarviDor.Core.ViewModels.Messages;
using GarviDor.Core.Enums;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using GarviDor.Core.Models.Entity;
using GarviDor.Core.Models.Dao;
using GarviDor.Core.ViewModels;
using System.Linq;
using SQLite;


namespace GarviDor.Core.Services
{
    public class DataSyncService : IDataSyncService
    {
        /// <summary>
        /// Read once, when the type is first initialized, from the GARVIDOR_API_URL environment
        /// variable, with the literal as the fallback. Every endpoint below is built by plain
        /// concatenation, so the base must end with a slash: a base ending in "/" plus
        /// "api/appuser/login" gives a well-formed path, while a base without the slash would run
        /// the host and path together. The same value also becomes the HttpClient BaseAddress.
        /// </summary>
        public static readonly string ApplicationURL = Environment.GetEnvironmentVariable("GARVIDOR_API_URL") ?? "https://www.service-host.example/";
        /// <summary>
        /// Sent as the AppCode header on every request by GetResponseAsync, with or without a user
        /// token.
        /// </summary>
        private static readonly string AppCode = "YOUR_APP_CODE";

        /// <summary>
        /// These five sign-in endpoints are chosen by OpenIDLoginAsync from its loginType argument.
        /// Each receives the same LoginRequest body.
        /// </summary>
        private static readonly string MicrosoftLoginApi = ApplicationURL + "api/appuser/usemicrosoftlogin";
        private static readonly string GoogleLoginApi = ApplicationURL + "api/appuser/usegooglelogin";
        private static readonly string FacebookLoginApi = ApplicationURL + "api/appuser/usefacebooklogin";
        private static readonly string TwitterLoginApi = ApplicationURL + "api/appuser/usetwitterlogin";
        private static readonly string AppleLoginApi = ApplicationURL + "api/appuser/useappleidlogin";

        /// <summary>
        /// The {0} slot is filled by GetLivingPlaceAsync through string.Format with the zip code as
        /// passed, without escaping.
        /// </summary>
        private static readonly string LivingPlaceApi = ApplicationURL + "api/Zip/Search?ZipCode={0}";

        /// <summary>
        /// Called by LoginAsync with the web access token as a header and the session id as a
        /// cookie.
        /// </summary>
        private static readonly string LoginApi = ApplicationURL + "api/appuser/login";
        private static readonly string CreateGuestApi = ApplicationURL + "api/appuser/CreateGuestAccount";
        private static readonly string LoginUserDeliveryGenreApi = ApplicationURL + "api/appUser/SetUserDeliveryGenres";
        /// <summary>
        /// Used by GetIDCoopearationListAsync to fetch the user's linked sign-in providers.
        /// </summary>
        private static readonly string GetIDcooperationListApi = ApplicationURL + "Api/AppMultilLogin/IDCooperationInfo";
        private static readonly string RefreshApi = ApplicationURL + "api/appuser/refresh";

        private static readonly string GuestLoginApi = ApplicationURL + "api/appuser/GuestUserLogin";
        /// <summary>
        /// Called by RegisterAndGetAllData with only the session id (no access token). The body is
        /// RegisterProfileAndChildrenRequest, and the reply carries the full data set, so
        /// registration and the first sync happen in one call.
        /// </summary>
        private static readonly string RegisterAndGetAllDataApi = ApplicationURL + "api/appuser/RegisterProfileAndChildren";
        /// <summary>
        /// Unlike the endpoint above, this one is called with an access token and takes
        /// RegisterChildrenRequest.
        /// </summary>
        private static readonly string RegisterChildrenAndGetAllDataApi = ApplicationURL + "api/AppChildren/RegisterChildrenAndDataSync";

        /// <summary>
        /// Fetched with GET by GetAllData; the parsed reply is what SaveAllData later writes to the
        /// local tables.
        /// </summary>
        private static readonly string GetAllDataApi = ApplicationURL + "api/appcomprehensiveinfo";
        private static readonly string LoginProfileApi = ApplicationURL + "api/appuser/registerprofile";
        private static readonly string LoginFetusApi = ApplicationURL + "api/appchildren/fetusregister";
        private static readonly string LoginChildApi = ApplicationURL + "api/appchildren/registerchild";
        private static readonly string RegisterMyPublicHealthNurseApi = ApplicationURL + "api/appmypublichealthnurse/register";
        private static readonly string CityNewsCountApi = ApplicationURL + "api/CityNews/NewCount";
        private static readonly string UpdateBadgeApi = ApplicationURL + "api/AppPush/UpdateBadge";
        private static readonly string RegisterCalendarMemoApi = ApplicationURL + "api/AppUser/RegisterCalendarMemo";
        private static readonly string CollectRemotePushInfoApi = ApplicationURL + "api/AppPush/Read";
        private static readonly string DecodeQRCodeApi = ApplicationURL + "api/AppDX/DecodeQRCode";
        /// <summary>
        /// Three slots, filled by MedicalInstitutions with each value passed through
        /// Uri.EscapeDataString, null values becoming empty strings.
        /// </summary>
        private static readonly string MedicalInstitutionsApi = ApplicationURL + "api/AppDX/MedicalInstitutions?userID={0}&lgCode={1}&code={2}";


        /// <summary>ジャンル情報取得API</summary>
        private static readonly string GetGenreInfoApi = ApplicationURL + "api/AppLocalGovernment/DeliveryGenre?lgCode={0}";

        /// <summary>無料配信用通知一覧から操作判定するための共通画像用Queryパラメータ</summary>
        private const string CommonImgQuery = "?common=true";

        /// <summary>
        /// A prefix, not a full endpoint: IDCooperationAsync appends an action name such as
        /// UseUIDCooperation to it.
        /// </summary>
        private static readonly string IDCooperationAPI = ApplicationURL + "api/AppMultilLogin/";
        private static readonly string IDCooperationDeleteAPI = ApplicationURL + "api/AppMultilLogin/IDCooperationDelete";
        /// <summary>
        /// One connection per instance. Every DAO and logic object in this class is built on it,
        /// which is what lets SaveAllData cover all of its table writes with a single
        /// BeginTransaction/Commit pair.
        /// </summary>
        protected readonly SQLiteConnection _connection;
        /// <summary>
        /// Static, so one client and one connection pool serve every DataSyncService instance; it
        /// is created by the first constructor to run and never replaced.
        /// </summary>
        private static HttpClient _httpClient;
        private static HttpClientHandler _handler;

        /// <summary>
        /// Opens the SQLite connection for this instance and, on first use only, builds the shared
        /// HTTP handler and client.
        /// </summary>
        public DataSyncService(IMvxSqliteConnectionFactory factory)
        {
            _connection = factory.GetConnection(LocalDatabase.DBFileName, true);            

            // The null checks mean that later constructions reuse the existing handler and client.
            // Settings given here therefore apply to the whole process, not to one instance.
            if (_handler == null)
            {
                // With UseCookies false the handler keeps no cookie container. Cookies travel only
                // as the raw Cookie header that GetResponseAsync adds and are read back only from
                // the Set-Cookie headers it parses.
                _handler = new HttpClientHandler
                {
                    // Cookieうまく取れない
                    UseCookies = false,
                    ClientCertificateOptions = ClientCertificateOption.Automatic,
                };
            }
            if (_httpClient == null)
            {
                // A request that runs longer than 30 seconds is cancelled by HttpClient. The
                // exception lands in the general catch of GetResponseAsync, so callers see it as
                // IsThrowsWebException rather than as a status code.
                _httpClient = new HttpClient(_handler)
                {
                    BaseAddress = new Uri(ApplicationURL),
                    Timeout = TimeSpan.FromSeconds(30),
                };
            }
        }

        /// <summary>
        /// Asks the server to create a guest account, with no token and no session. On a 200 it
        /// returns the parsed reply, with the AccessToken and session_id taken from the Set-Cookie
        /// headers. Unlike most calls here it has no 401 branch: every non-200 outcome, including a
        /// thrown exception, goes to the final else and tries to read an error body.
        /// </summary>
        public async Task<CreateGuestResponse> CreateGuestAsync()
        {
            CreateGuestResponse response = new CreateGuestResponse()
            {
                ErrorCode = ""
            };
            // Both token and sessionID are left null, so the request carries only the AppCode and
            // User-Agent headers and an empty JSON body.
            var createGuestResponseResult = await GetResponseAsync(CreateGuestApi, "POST", null);
            if (createGuestResponseResult.StatusCode == HttpStatusCode.OK)
            {
                // The JSON parse runs on the thread pool through Task.Run, so a large reply is not
                // parsed on the caller's thread.
                var createGuestResponse = await Task<CreateGuestResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<CreateGuestResponse>(createGuestResponseResult.ResponseValue);
                });
                // The session id and token come back as cookies, not in the JSON, so they are
                // copied into the response object here. Once any cookie is present, both names are
                // read from the collection.
                if (createGuestResponseResult.Cookies.Count > 0)
                {
                    createGuestResponse.AccessToken = createGuestResponseResult.Cookies["AccessToken"].Value;
                    createGuestResponse.SessionID = createGuestResponseResult.Cookies["session_id"].Value;
                }
                if (createGuestResponse != null)
                {
                    // Only a body that parses counts as success. Status is set here because the
                    // server's JSON is not relied on to carry it.
                    createGuestResponse.Status = true;
                    return createGuestResponse;
                }
                else if (createGuestResponse == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else
            {
                // For a non-200 reply GetResponseAsync keeps whatever body the server sent. If
                // that body parses, it replaces the default object wholesale, so its Message and
                // ErrorCode reach the caller; otherwise only the HTTP reason phrase is kept.
                var createGuestResponse = JsonConvertUtil.DeserializeToObject<CreateGuestResponse>(createGuestResponseResult.ResponseValue);
                if (createGuestResponse != null)
                {
                    response = createGuestResponse;
                }
                else
                {
                    response.Message = createGuestResponseResult.Description;
                }
            }
            return response;
        }

        /// <summary>
        /// Signs in an existing user. The web access token is sent as the AccessToken header and
        /// sessionID as the session_id cookie. The result ladder is 200 and parse → success, 401 →
        /// BaseResponse.Unauthorized, thrown exception → a generic sign-in failure, and any other
        /// status → the server's error body or the reason phrase.
        /// </summary>
        public async Task<LoginResponse> LoginAsync(string sessionID, string accessTokenForWeb)
        {
            LoginResponse response = new LoginResponse()
            {
                ErrorCode = ""
            };
            // The argument order matters: GetResponseAsync takes the token before the session id,
            // so swapping them would send the session in the AccessToken header.
            var responseResult = await GetResponseAsync(LoginApi, "POST", null, accessTokenForWeb, sessionID);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var loginResponse = await Task<LoginResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<LoginResponse>(responseResult.ResponseValue);
                });
                if (loginResponse != null)
                {
                    loginResponse.Status = true;
                    return loginResponse;
                }
                else if (loginResponse == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                // The 401 check comes before the IsThrowsWebException check. A 401 arrives through
                // the HttpRequestException path, where IsThrowsWebException stays unset, so the
                // two branches never overlap.
                response.Status = false;
                response.ErrorCode = BaseResponse.Unauthorized;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                // This branch covers timeouts, failed connections and other exceptions caught in
                // GetResponseAsync, where no status code was recorded and the body was never read,
                // so no server body is parsed.
                response.Status = false;
                response.Message = "ログイン失敗しました。";
            }
            else
            {
                // This final branch also catches 2xx codes other than 200: EnsureSuccessStatusCode
                // lets them through, but they fail the == OK test above.
                var loginResponse = JsonConvertUtil.DeserializeToObject<LoginResponse>(responseResult.ResponseValue);
                if (loginResponse != null)
                {
                    response = loginResponse;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }

        /// <summary>
        /// Signs in a guest user with the request object as the JSON body and no token. It adds a
        /// 400 branch that sets BaseResponse.BadRequest and a fixed message asking the user to sign
        /// in again.
        /// </summary>
        public async Task<GuestLoginResponse> GuestLoginAsync(GuestLoginRequest data)
        {
            GuestLoginResponse response = new GuestLoginResponse()
            {
                ErrorCode = ""
            };
            var responseResult = await GetResponseAsync(GuestLoginApi, "POST", data);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var loginResponse = await Task<GuestLoginResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<GuestLoginResponse>(responseResult.ResponseValue);
                });
                if (loginResponse != null)
                {
                    loginResponse.Status = true;
                    return loginResponse;
                }
                else if (loginResponse == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.Unauthorized;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.StatusCode == HttpStatusCode.BadRequest)
            {
                // A 400 here is treated as a failed sync rather than bad input, so the fixed
                // message tells the user to sign in again instead of passing on the server's error
                // body.
                response.Status = false;
                response.ErrorCode = BaseResponse.BadRequest;
                response.Message = "データ同期に失敗しました。\n再度ログインしなおしてください。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "ログイン失敗しました。";
            }
            else
            {
                var loginResponse = JsonConvertUtil.DeserializeToObject<GuestLoginResponse>(responseResult.ResponseValue);
                if (loginResponse != null)
                {
                    response = loginResponse;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }

        /// <summary>
        /// Sends the user's chosen delivery genres with the access token. Its status ladder is the
        /// same as GuestLoginAsync: 200, 401, 400, exception, then the error body. Only the
        /// exception message differs.
        /// </summary>
        public async Task<LoginUserDeliveryGenreResponse> LoginUserDeliveryGenreAsync(LoginUserDeliveryGenreRequest loginUserDeliveryGenre,string accessToken)
        {
            LoginUserDeliveryGenreResponse response = new LoginUserDeliveryGenreResponse()
            {
                ErrorCode = ""
            };
            // No session id is passed, so only the AccessToken header authenticates this call.
            var responseResult = await GetResponseAsync(LoginUserDeliveryGenreApi, "POST", loginUserDeliveryGenre, accessToken);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var loginResponse = await Task<LoginUserDeliveryGenreResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<LoginUserDeliveryGenreResponse>(responseResult.ResponseValue);
                });
                if (loginResponse != null)
                {
                    loginResponse.Status = true;
                    return loginResponse;
                }
                else if (loginResponse == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.Unauthorized;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.StatusCode == HttpStatusCode.BadRequest)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.BadRequest;
                response.Message = "データ同期に失敗しました。\n再度ログインしなおしてください。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "更新失敗しました。";
            }
            else
            {
                var loginResponse = JsonConvertUtil.DeserializeToObject<LoginUserDeliveryGenreResponse>(responseResult.ResponseValue);
                if (loginResponse != null)
                {
                    response = loginResponse;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }

        /// <summary>
        /// Posts an empty body with the current access token and returns the server's
        /// RefreshTokenResponse. It reports 401 and 400 through ErrorCode the same way
        /// GuestLoginAsync does, so a caller can tell a rejected token from a failed connection.
        /// </summary>
        public async Task<RefreshTokenResponse> RefreshTokenAsync(string accessToken)
        {
            RefreshTokenResponse response = new RefreshTokenResponse()
            {
                ErrorCode = ""
            };
            // Passing null as requestObj makes GetResponseAsync send an empty string body, still
            // labelled application/json.
            var responseResult = await GetResponseAsync(RefreshApi, "POST", null, accessToken);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var refreshResponse = await Task<RefreshTokenResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<RefreshTokenResponse>(responseResult.ResponseValue);
                });
                if (refreshResponse != null)
                {
                    refreshResponse.Status = true;
                    return refreshResponse;
                }
                else if (refreshResponse == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.Unauthorized;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.StatusCode == HttpStatusCode.BadRequest)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.BadRequest;
                response.Message = "データ同期に失敗しました。\n再度ログインしなおしてください。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "更新失敗しました。";
            }
            else
            {
                var refreshResponse = JsonConvertUtil.DeserializeToObject<RefreshTokenResponse>(responseResult.ResponseValue);
                if (refreshResponse != null)
                {
                    response = refreshResponse;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }

        /// <summary>
        /// Empties seven local tables: children, schedules, anniversaries, notifications,
        /// read-notification markers, nurse info and vaccine records. The MyPlan, MyPlanForRandom
        /// and injection-reservation tables are not touched here; SaveAllData clears those itself.
        /// </summary>
        public void DeleteAllData()
        {
            ScheduleDao scheduleDao = new ScheduleDao(_connection);
            ChildDao childDao = new ChildDao(_connection);
            AnniversaryDao anniversaryDao = new AnniversaryDao(_connection);
            NotificationDao notificationDao = new NotificationDao(_connection);
            AlreadyReadNotificationDao alreadyReadNotificationDao = new AlreadyReadNotificationDao(_connection);
            HealthCareNurseDao healthCareNurseDao = new HealthCareNurseDao(_connection);
            LGVaccineRecordDao lgVaccineRecordDao = new LGVaccineRecordDao(_connection);

            // These deletes run without a transaction, one after another. An exception partway
            // through leaves the tables cleared so far empty and the rest unchanged.
            childDao.DeleteAll();
            scheduleDao.DeleteAll();
            anniversaryDao.DeleteAll();
            notificationDao.DeleteAll();
            alreadyReadNotificationDao.DeleteAll();
            healthCareNurseDao.DeleteAll();
            lgVaccineRecordDao.DeleteAll();
        }

        /// <summary>HTTPレスポンス取得</summary>
        /// <param name="url">アPI名</param>
        /// <param name="method">Method</param>
        /// <param name="requestObj">Parameter</param>
        /// <returns>HTTPレスポンス</returns>
        private async Task<ResponseResult<string>> GetResponseAsync(string url, string method, object requestObj, string token = null, string sessionID = null)
        {
            // Holds everything the callers inspect: body, status, reason phrase, cookies and the
            // exception flag. Which fields are set depends on which path below is taken.
            ResponseResult<string> result = new ResponseResult<string>();
            HttpResponseMessage response = null;
            try
            {
                // Every request starts as GET. Only a method string exactly equal to "POST"
                // (case-sensitive) changes it below, so "GET", "post" or any other value all
                // produce a GET with no body.
                var httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, url);
                httpRequestMessage.Headers.Add("AppCode", AppCode);
                // The User-Agent is the platform name saved in local settings (empty if it was
                // never stored), a space, then ValsatoDefine.LGVaccineScheduleUserAgent. With no
                // stored name it begins with a single space.
                var userAgent = Acr.Settings.Settings.Local.Get<string>("SettingServiceKey_PlatformName", string.Empty) + " " + ValsatoDefine.LGVaccineScheduleUserAgent;
                httpRequestMessage.Headers.Add("User-Agent", userAgent);
                if (token != null)
                {
                    // A null token means no AccessToken header at all. An empty string is still
                    // sent as an empty header value.
                    httpRequestMessage.Headers.Add("AccessToken", token);
                }
                if (sessionID != null)
                {
                    // The session travels as a hand-built Cookie header because the shared handler
                    // has UseCookies turned off.
                    httpRequestMessage.Headers.Add("Cookie", "session_id=" + sessionID);
                }
                // The body is set only for POST. A request object is serialized with
                // JsonConvertUtil, and a null object still gets an empty body.
                if (method.Equals("POST"))
                {
                    httpRequestMessage.Method = HttpMethod.Post;
                    StringContent content = null;
                    if (requestObj != null)
                    {
                        content = new StringContent(JsonConvertUtil.SerializeToString(requestObj));
                    }
                    else
                    {
                        // An empty body is still attached, so the POST always carries a
                        // Content-Type header even when there is nothing to send.
                        content = new StringContent("");
                    }
                    // This replaces the default text/plain type that StringContent sets, so the
                    // server reads the body as JSON.
                    content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                    httpRequestMessage.Content = content;
                }
                // SendAsync completes once the response headers arrive. A timeout, DNS failure or
                // refused connection throws here before response is assigned, so the exception
                // filter below doesn't match and the general catch handles it.
                response = await _httpClient.SendAsync(httpRequestMessage);
                // The body is read before EnsureSuccessStatusCode on purpose. An error status
                // still leaves the server's error JSON in ResponseValue, which the callers'
                // fallback branches parse. The read blocks on .Result inside the async method.
                result.ResponseValue = response.Content == null ? "" : response.Content.ReadAsStringAsync().Result;
                // For any status outside 200–299 this throws HttpRequestException. That skips the
                // status and cookie recording below, so the catch sets the status instead and
                // Cookies is never filled for error replies.
                response.EnsureSuccessStatusCode();

                List<string> cookiesStr = new List<String>();
                // Checking Contains first avoids the exception GetValues throws when the header is
                // absent. A response without cookies leaves cookiesStr empty, and Cookies is then
                // left unassigned.
                if (response.Headers.Contains("Set-Cookie"))
                {
                    cookiesStr = response.Headers.GetValues("Set-Cookie").ToList();
                }

                // On success StatusCode may be any 2xx. Callers compare it with OK only, so a 201
                // or 204 falls into their non-OK branches.
                result.StatusCode = response.StatusCode;
                result.Description = response.ReasonPhrase;
                if (cookiesStr.Any())
                {
                    // FormatCookie runs inside the try, so anything it throws while building a
                    // Cookie lands in the general catch and turns the whole call into an
                    // IsThrowsWebException result, even after a successful HTTP exchange.
                    result.Cookies = FormatCookie(cookiesStr);
                }
            }
            catch (HttpRequestException) when (response != null)
            {
                // The filter passes only when a response object exists, meaning the server
                // answered with a non-success status. The body read above is kept, and status and
                // reason phrase are recorded so callers can branch on 401, 400, 403, 404 or 500.
                result.StatusCode = response.StatusCode;
                result.Description = response.ReasonPhrase;
            }
            catch (Exception e)
            {
                // Every other exception ends here: timeouts, network failures, failed body reads
                // and FormatCookie errors. ExceptionStatus is always UnknownError, and Description
                // carries the exception message that some callers show as their fallback.
                result.IsThrowsWebException = true;
                result.ExceptionStatus = WebExceptionStatus.UnknownError;
                result.Description = e.Message;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Turns raw Set-Cookie header values into a CookieCollection that callers index by name.
        /// Only the name=value pair at the start of each header survives; attributes such as Path,
        /// Expires or HttpOnly are dropped.
        /// </summary>
        private CookieCollection FormatCookie(List<string> cookiesString)
        {
            CookieCollection cookies = new CookieCollection();
            foreach (var item in cookiesString)
            {
                var cookieString = item;
                // Trailing semicolons are trimmed, the string is split on ';', and only the first
                // segment is kept, split on the first '=' only. For example, "session_id=ab=cd;
                // path=/; HttpOnly" yields name "session_id" and value "ab=cd", because the limit
                // of 2 keeps later '=' signs inside the value.
                var values = cookieString.TrimEnd(';').Split(';')
                    .Select(c => c.Split(new[] { '=' }, 2))
                    .ToList()[0];
                // The name is trimmed but the value is not, so a space after the '=' stays in the
                // value.
                var name = values[0].Trim();
                String value;
                // A segment with no '=' becomes a cookie whose value is empty, for example "flag"
                // gives name "flag" and value "".
                if (values.Length == 1)
                {
                    value = string.Empty;
                }
                else
                {
                    value = values[1];
                }
                // If two headers carry the same cookie name, CookieCollection.Add replaces the
                // earlier entry with the later one.
                cookies.Add(new Cookie(name, value));
            }
            return cookies;
        }

        /// <summary>ログイン</summary>
        /// <param name="data">User情報</param>
        public async Task<LoginResponse> OpenIDLoginAsync(LoginRequest data, int loginType)
        {
            // Signs in through an external provider chosen by loginType, posting the provider's
            // LoginRequest. Unlike LoginAsync it has no final else: a status other than 200 or 401
            // that wasn't thrown as an exception (400, 403 or 500, for example) returns this
            // default object with ErrorCode "" and no message.
            LoginResponse response = new LoginResponse() { ErrorCode = "" };
            string loginApi = "";
            // loginType is an int compared with the LoginTypeEnum values, so callers may pass the
            // cast enum. Only these five providers pick an endpoint.
            switch (loginType)
            {
                case (int)LoginTypeEnum.Microsoft:
                    loginApi = MicrosoftLoginApi;
                    break;
                case (int)LoginTypeEnum.Google:
                    loginApi = GoogleLoginApi;
                    break;
                case (int)LoginTypeEnum.Facebook:
                    loginApi = FacebookLoginApi;
                    break;
                case (int)LoginTypeEnum.Twitter:
                    loginApi = TwitterLoginApi;
                    // For this provider the request's AppName is replaced by the configured
                    // TwitterLoginAppName when that setting is non-null. The caller's LoginRequest
                    // object is changed in place, so the caller sees the new value too.
                    var twitterAppName = SettingsManager.Settings.TwitterLoginAppName;
                    if (twitterAppName != null)
                    {
                        data.AppName = twitterAppName;
                    }
                    break;
                case (int)LoginTypeEnum.Apple:
                    loginApi = AppleLoginApi;
                    break;
                default:
                    break;
            }
            // No token or session is sent; the provider credentials travel only in the JSON body.
            var responseResult = await GetResponseAsync(loginApi, "POST", data);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var loginResponse = await Task<LoginResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<LoginResponse>(responseResult.ResponseValue);
                });
                // Unlike the other sign-in calls, the cookies are copied into the nested Data
                // object (SessionID and AccessTokenForWEB) rather than onto the response itself,
                // and both cookie names are read once any cookie exists.
                if (responseResult.Cookies.Count > 0)
                {
                    loginResponse.Data.SessionID = responseResult.Cookies["session_id"].Value;
                    loginResponse.Data.AccessTokenForWEB = responseResult.Cookies["AccessToken"].Value;
                }
                if (loginResponse != null)
                {
                    loginResponse.Status = true;
                    return loginResponse;
                }
                else if (loginResponse == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                // A 401 here yields ValsatoBaseResponse.OtherError instead of
                // BaseResponse.Unauthorized, so callers can't tell it apart from other errors by
                // ErrorCode.
                response.ErrorCode = ValsatoBaseResponse.OtherError;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                // In the exception path ResponseValue was never filled, so this parse has only
                // whatever the result object held. When it fails, Message becomes the exception
                // text, replacing the generic sign-in message set just above.
                response.Status = false;
                response.Message = "ログイン失敗しました。";
                var loginResponse = JsonConvertUtil.DeserializeToObject<LoginResponse>(responseResult.ResponseValue);
                if (loginResponse != null)
                {
                    response = loginResponse;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }

        /// <summary>ログイン</summary>
        /// <param name="data">User情報</param>
        public async Task<GetIDCooperationListResponse> GetIDCoopearationListAsync(IDCooperationRequest data, string accessToken)
        {
            // Fetches the list of provider accounts linked to the user, authenticated by the
            // access token. It has the same branch shape as OpenIDLoginAsync, including the 401
            // mapping to ValsatoBaseResponse.OtherError and the lack of a final fallback for other
            // statuses.
            GetIDCooperationListResponse response = new GetIDCooperationListResponse() { ErrorCode = "" };

            // The IDCooperationRequest body and the token header are both sent. The token appears
            // only in the header here, not in the body.
            var responseResult = await GetResponseAsync(GetIDcooperationListApi, "POST", data, accessToken);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var getIDCooperationListResponse = await Task<GetIDCooperationListResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<GetIDCooperationListResponse>(responseResult.ResponseValue);
                });
                if (getIDCooperationListResponse != null)
                {
                    getIDCooperationListResponse.Status = true;
                    return getIDCooperationListResponse;
                }
                else if (getIDCooperationListResponse == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                // As in OpenIDLoginAsync, a 401 is reported as ValsatoBaseResponse.OtherError with
                // the authentication-failure message, so callers of these cooperation calls must
                // look at Message or Status rather than compare ErrorCode with
                // BaseResponse.Unauthorized.
                response.ErrorCode = ValsatoBaseResponse.OtherError;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "連携情報取得失敗しました。";
                // Same fallback as the sign-in call: a parsable body replaces the default object
                // entirely, including the Status false set two lines above.
                var getIDCooperationListResponse = JsonConvertUtil.DeserializeToObject<GetIDCooperationListResponse>(responseResult.ResponseValue);
                if (getIDCooperationListResponse != null)
                {
                    response = getIDCooperationListResponse;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }

            return response;
        }
        /// <summary>
        /// Links another sign-in provider to the current account by posting to IDCooperationAPI
        /// plus an action name. It adds a 500 branch that passes the server's "UnavailableID"
        /// message through, so callers can tell that the identity is already unusable.
        /// </summary>
        public async Task<IDCooperationResponse> IDCooperationAsync(IDCooperationRequest data, LoginTypeEnum loginType, string accessToken, string sessionID = null)
        {
            IDCooperationResponse response = new IDCooperationResponse() { ErrorCode = "" };
            string loginApi = "";
            // This switch takes the enum directly, unlike OpenIDLoginAsync's int, and covers UID
            // instead of Twitter. Each case only picks the action name appended to the prefix.
            switch (loginType)
            {
                case LoginTypeEnum.Microsoft:
                    loginApi = "UseMicrosoftCooperation";
                    break;
                case LoginTypeEnum.Google:
                    loginApi = "UseGoogleCooperation";
                    break;
                case LoginTypeEnum.Facebook:
                    loginApi = "UseFaceBookCooperation";
                    break;
                case LoginTypeEnum.UID:
                    loginApi = "UseUIDCooperation";
                    break;
                case LoginTypeEnum.Apple:
                    loginApi = "UseAppleIdCooperation";
                    break;
                default:
                    break;
            }
            // The optional sessionID is forwarded as the session_id cookie together with the
            // AccessToken header.
            var responseResult = await GetResponseAsync(IDCooperationAPI + loginApi, "POST", data, accessToken, sessionID);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var cooperationResponse = await Task<IDCooperationResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<IDCooperationResponse>(responseResult.ResponseValue);
                });

                if (cooperationResponse != null)
                {
                    cooperationResponse.Status = true;
                    return cooperationResponse;
                }
                else if (cooperationResponse == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = ValsatoBaseResponse.OtherError;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "アカウント連携解除失敗しました。";
                var cooperationResponse = JsonConvertUtil.DeserializeToObject<IDCooperationResponse>(responseResult.ResponseValue);
                if (cooperationResponse != null)
                {
                    response = cooperationResponse;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.InternalServerError)
            {
                // A 500 reply is parsed for its Message. Because the IsThrowsWebException check
                // comes first, this branch is only reached when the server actually answered 500.
                var cooperationResponse = await Task<IDCooperationResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<IDCooperationResponse>(responseResult.ResponseValue);
                });

                if (cooperationResponse != null)
                {
                    // Only the exact, case-sensitive text "UnavailableID" is copied through. Any
                    // other 500 message leaves Message unset, so the caller sees a plain failure
                    // without detail.
                    if (cooperationResponse.Message == "UnavailableID")
                    {
                        response.Message = "UnavailableID";
                    }
                }
                else
                {
                    response.Message = "JsonError";
                }
                // Status is forced false for every 500 reply, whether or not its body parsed.
                response.Status = false;
            }
            return response;
        }

        /// <summary>
        /// Removes a provider link. The provider is named in the request body by ProviderName, and
        /// the token is sent both in the body and as the header.
        /// </summary>
        public async Task<IDCooperationDeleteResponse> IDCooperationDeleteAsync(LoginTypeEnum loginType, string accessToken)
        {
            // The request's Token is the same accessToken passed as the header to GetResponseAsync
            // below.
            IDCooperationRequest loginApi = new IDCooperationRequest { Token = accessToken };
            IDCooperationDeleteResponse response = new IDCooperationDeleteResponse() { ErrorCode = "" };
            // ProviderName strings are fixed literals the server matches on; some differ from
            // their enum names, such as LunaID sending "LNLNId" and MailAddress sending
            // "OriginalId". An unlisted type leaves ProviderName unset.
            switch (loginType)
            {
                case LoginTypeEnum.Microsoft:
                    loginApi.ProviderName = "Microsoft";
                    break;
                case LoginTypeEnum.Google:
                    loginApi.ProviderName = "Google";
                    break;
                case LoginTypeEnum.Facebook:
                    loginApi.ProviderName = "Facebook";
                    break;
                case LoginTypeEnum.TelbedexId:
                    loginApi.ProviderName = "TelbedexId";
                    break;
                case LoginTypeEnum.LunaID:
                    loginApi.ProviderName = "LNLNId";
                    break;
                case LoginTypeEnum.MailAddress:
                    loginApi.ProviderName = "OriginalId";
                    break;                
                case LoginTypeEnum.UID:
                    loginApi.ProviderName = "uID";
                    break;
                case LoginTypeEnum.Apple:
                    loginApi.ProviderName = "AppleId";
                    break;

                default:
                    break;
            }

            // This call has no final fallback branch: a status other than 200 or 401 that wasn't
            // thrown returns the default object with ErrorCode "" and no message.
            var responseResult = await GetResponseAsync(IDCooperationDeleteAPI, "POST", loginApi, accessToken);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var cooperationResponse = await Task<IDCooperationDeleteResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<IDCooperationDeleteResponse>(responseResult.ResponseValue);
                });
                if (cooperationResponse != null)
                {
                    cooperationResponse.Status = true;
                    return cooperationResponse;
                }
                else if (cooperationResponse == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = ValsatoBaseResponse.OtherError;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "アカウント連携解除失敗しました。";
                var cooperationResponse = JsonConvertUtil.DeserializeToObject<IDCooperationDeleteResponse>(responseResult.ResponseValue);
                if (cooperationResponse != null)
                {
                    response = cooperationResponse;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }

            return response;
        }


        /// <summary>
        /// GETs the count of new city news items, using both the access token header and the
        /// session cookie.
        /// </summary>
        public async Task<CityNewsResponse> GetCityNewsCount(string sessionid, string accessToken)
        {
            CityNewsResponse response = new CityNewsResponse()
            {
                ErrorCode = ""
            };
            // GET with a null request object, so GetResponseAsync attaches no body at all.
            var responseResult = await GetResponseAsync(CityNewsCountApi, "GET", null, accessToken, sessionid);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var createGuestResponse = await Task<CityNewsResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<CityNewsResponse>(responseResult.ResponseValue);
                });
                if (createGuestResponse != null)
                {
                    createGuestResponse.Status = true;
                    return createGuestResponse;
                }
                else if (createGuestResponse == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.Unauthorized;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "更新失敗しました。";
            }
            else
            {
                var createGuestResponse = JsonConvertUtil.DeserializeToObject<CityNewsResponse>(responseResult.ResponseValue);
                if (createGuestResponse != null)
                {
                    response = createGuestResponse;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }

        /// <summary>親/子登録後にユーザ情報/親/子情報が振って来るAPI</summary>
        /// <param name="data">親/子情報</param>
        /// <param name="sessionID">sessionID</param>
        public async Task<RegisterAndGetAllDataResponse> RegisterAndGetAllData(RegisterProfileAndChildrenRequest data, string sessionID)
        {
            // Registers the parent profile and children and receives the full data set in one
            // call, authenticated by session only. Besides the usual branches it handles 400
            // (ErrorCode only, no message) and 403, where the server's RedirectUrl is passed to
            // the caller.
            RegisterAndGetAllDataResponse response = new RegisterAndGetAllDataResponse() { ErrorCode = "" };
            // The token argument is null, so only the session_id cookie identifies the user; this
            // call is made before an access token exists on the client.
            var responseResult = await GetResponseAsync(RegisterAndGetAllDataApi, "POST", data, null, sessionID);

            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var registerAndGetAllDataResponse = await Task<RegisterAndGetAllDataResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<RegisterAndGetAllDataResponse>(responseResult.ResponseValue);
                });
                if (registerAndGetAllDataResponse != null)
                {
                    registerAndGetAllDataResponse.Status = true;
                    return registerAndGetAllDataResponse;
                }
                else if (registerAndGetAllDataResponse == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.Unauthorized;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.StatusCode == HttpStatusCode.BadRequest)
            {
                response.Status = false;
                // No Message is set for 400, so callers must branch on ErrorCode BadRequest rather
                // than show a message.
                response.ErrorCode = BaseResponse.BadRequest;
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "更新失敗しました。";
            }
            else if(responseResult.StatusCode == HttpStatusCode.Forbidden)
            {
                // The 403 body is parsed only to pick out RedirectUrl. The rest of the server's
                // reply is ignored, and ErrorCode is set to BaseResponse.Forbidden on the default
                // object.
                var tmpResponse = await Task<RegisterAndGetAllDataResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<RegisterAndGetAllDataResponse>(responseResult.ResponseValue);
                });
                response.ErrorCode = BaseResponse.Forbidden;
                response.RedirectUrl = tmpResponse.RedirectUrl;
            }
            else
            {
                var registerAndGetAllDataResponse = JsonConvertUtil.DeserializeToObject<RegisterAndGetAllDataResponse>(responseResult.ResponseValue);
                if (registerAndGetAllDataResponse != null)
                {
                    response = registerAndGetAllDataResponse;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }

        /// <summary>子情報を登録して、全データを取得する</summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <param name="data">子情報</param>
        public async Task<RegisterAndGetAllDataResponse> RegisterChildrenAndGetAllData(RegisterChildrenRequest data, string accessToken)
        {
            // Registers children for an already signed-in user and returns the full data set. It
            // has the same status handling as RegisterAndGetAllData, including the 403 RedirectUrl
            // pass-through, but authenticates by access token only.
            RegisterAndGetAllDataResponse response = new RegisterAndGetAllDataResponse() { ErrorCode = "" };
            // Access token, no session: unlike RegisterAndGetAllData, no session_id cookie is
            // sent.
            var responseResult = await GetResponseAsync(RegisterChildrenAndGetAllDataApi, "POST", data, accessToken);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var items = await Task<RegisterAndGetAllDataResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<RegisterAndGetAllDataResponse>(responseResult.ResponseValue);
                });
                if (items != null)
                {
                    items.Status = true;
                    return items;
                }
                else if (items == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.Unauthorized;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.StatusCode == HttpStatusCode.BadRequest)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.BadRequest;
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "更新失敗しました。";
            }
            else if (responseResult.StatusCode == HttpStatusCode.Forbidden)
            {
                var tmpResponse = await Task<RegisterAndGetAllDataResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<RegisterAndGetAllDataResponse>(responseResult.ResponseValue);
                });
                response.ErrorCode = BaseResponse.Forbidden;
                response.RedirectUrl = tmpResponse.RedirectUrl;
            }
            else
            {
                var items = JsonConvertUtil.DeserializeToObject<RegisterAndGetAllDataResponse>(responseResult.ResponseValue);
                if (items != null)
                {
                    response = items;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }

        /// <summary>最新データを取得する</summary>
        /// <param name="accessToken">アクセストークン</param>
        public async Task<GetAllDataResponse> GetAllData(string accessToken)
        {
            // GETs the user's whole current data set with the access token. On success the caller
            // passes the result to SaveAllData; the status handling (401, 400, exception, 403
            // redirect, fallback) matches RegisterAndGetAllData.
            GetAllDataResponse response = new GetAllDataResponse() { ErrorCode = "" };
            // The endpoint is fetched with GET, so no request body is built.
            var responseResult = await GetResponseAsync(GetAllDataApi, "GET", null, accessToken);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var items = await Task<GetAllDataResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<GetAllDataResponse>(responseResult.ResponseValue);
                });
                if (items != null)
                {
                    items.Status = true;
                    return items;
                }
                else if (items == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.Unauthorized;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.StatusCode == HttpStatusCode.BadRequest)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.BadRequest;
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "更新失敗しました。";
            }
            else if (responseResult.StatusCode == HttpStatusCode.Forbidden)
            {
                var tmpResponse = await Task<GetAllDataResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<GetAllDataResponse>(responseResult.ResponseValue);
                });
                response.ErrorCode = BaseResponse.Forbidden;
                response.RedirectUrl = tmpResponse.RedirectUrl;
            }
            else
            {
                var items = JsonConvertUtil.DeserializeToObject<GetAllDataResponse>(responseResult.ResponseValue);
                if (items != null)
                {
                    response = items;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }

        /// <summary>データ同期</summary>
        /// <param name="data">データ</param>
        public virtual void SaveAllData(AllInfoData data, string lgcode)
        {
            // Replaces the local copy of the user's data with the server snapshot in data. All
            // table changes run in one transaction; only after the commit are local settings
            // updated and the title, splash and logo image updates started. data.UserLGInfo is
            // dereferenced without a null check, so it must be present. Read-notification markers
            // are never touched here, so they survive a sync.
            try
            {
                // Everything up to Commit either lands together or is rolled back, so a failure
                // midway never leaves, for example, children cleared but schedules from the old
                // snapshot still present.
                _connection.BeginTransaction();
                ChildDao childDao = new ChildDao(_connection);
                ScheduleDao scheduleDao = new ScheduleDao(_connection);
                ScheduleLogic scheduleLogic = new ScheduleLogic(_connection);
                LGVaccineRecordDao lGVaccineRecordDao = new LGVaccineRecordDao(_connection);
                AnniversaryDao anniversaryDao = new AnniversaryDao(_connection);
                NotificationDao notificationDao = new NotificationDao(_connection);
                MyPlanDao myPlanDao = new MyPlanDao(_connection);
                MyPlanForRandomDao myPlanForRandomDao = new MyPlanForRandomDao(_connection);
                HealthCareNurseDao healthCareNurseDao = new HealthCareNurseDao(_connection);
                InjectionReservationDao injectionReservationDao = new InjectionReservationDao(_connection);

                // 既存データを削除
                childDao.DeleteAll();
                // Existing schedules are removed here and only rebuilt at the very end through one
                // InsertAll, so every Schedule row comes from the lists gathered below.
                scheduleDao.DeleteAll();
                anniversaryDao.DeleteAll();
                notificationDao.DeleteAll();
                // 記念日
                anniversaryDao.InsertAll(data.AnniversaryLst, false);
                // お知らせカテゴリー
                foreach (var item in data.NotificationLst)
                {
                    // The server's Id is copied into NotificationId before insert, so local rows
                    // keep the server identity in that column.
                    item.NotificationId = (item.Id);
                }
                notificationDao.InsertAll(data.NotificationLst, false);
                // Redirection entries are stored as Notification rows, with their server type
                // remapped to these local types.
                var LinkType = 6;
                var SurveyType = 10;
                // The null-conditional Count gives null for a missing list, and null > 0 is false,
                // so a missing list and an empty list are both skipped.
                if (data.UserLGInfo.RedirectionUrlList?.Count > 0)
                {
                    for (int i = 0; i < data.UserLGInfo.RedirectionUrlList.Count; i++)
                    {
                        var item = data.UserLGInfo.RedirectionUrlList[i];
                        var notificationType = item.NotificationType;
                        // 内部処理でnotificationType をマッピングして格納する
                        if (item.NotificationType <= 5)
                        {
                            // Server types up to and including 5 all become LinkType 6: type 3
                            // gives 6, and 0 also gives 6.
                            notificationType = LinkType;
                        }
                        else if (item.NotificationType == 7)
                        {
                            // Server type 7 becomes SurveyType 10. Any other type above 5 (6, 8, 9
                            // and so on) is stored unchanged, so a server type 8 stays 8.
                            notificationType = SurveyType;
                        }
                        // Each redirection becomes a separate Insert inside the open transaction.
                        // Only Type, LinkURL and Title are filled.
                        notificationDao.Insert(new Notification
                        {
                            Type = notificationType,
                            LinkURL = item.Url,
                            Title = item.Title
                        });
                    }
                }

                // One timestamp is taken for the whole sync, so every row that uses it shares the
                // same RegistDate and UpdateDate.
                var timestamp = DateUtil.YyyyMMddHHmmssfffStringFromDate(DateTime.Now);
                // Schedules from every source below are gathered in this list and written together
                // near the end.
                List<Schedule> scheduleLst = new List<Schedule>();
                // 子供
                if (data.ChildLst != null && data.ChildLst.Any())
                {
                    var childList = new List<Child>();
                    for (int i = 0; i < data.ChildLst.Count; i++)
                    {
                        // A fresh Child is built from the server record rather than inserting the
                        // server object itself, so only the listed fields and the computed icon
                        // and colour reach the table.
                        Child child = new Child
                        {
                            Name = data.ChildLst[i].Name,
                            Gender = data.ChildLst[i].Gender,
                            ChildType = data.ChildLst[i].ChildType,
                            ChildId = data.ChildLst[i].ChildId,
                            UsefulInfo = data.ChildLst[i].UsefulInfo,
                            IsMyMeByoRegistered = data.ChildLst[i].IsMyMeByoRegistered,
                            RegistDate = timestamp,
                            UpdateDate = timestamp
                        };

                        // Fetal records keep ExpectedBirthday and always get fetus colour 0.
                        // Birthday is assigned only in the else branch, which matters for the
                        // examination check below.
                        if (child.ChildType == (int)ChildType.Fetal)
                        {
                            child.ExpectedBirthday = data.ChildLst[i].ExpectedBirthday;
                            child.ImgColor = (int)FetusIconColorType.ImgColor_0;
                        }
                        else
                        {
                            child.Birthday = data.ChildLst[i].Birthday;
                            // Icon rules: a null icon gives the gender default (Male gives
                            // Icon_1, any other gender gives Icon_2). A value
                            // outside ChildIconImageType gives Icon_1 whatever the gender. A
                            // defined value is kept as it is.
                            child.Icon = data.ChildLst[i].Icon == null ? data.ChildLst[i].Gender.Equals((int)Gender.Male) ? (int)ChildIconImageType.Icon_1 : (int)ChildIconImageType.Icon_2 : System.Enum.IsDefined(typeof(ChildIconImageType), data.ChildLst[i].Icon) ? data.ChildLst[i].Icon : (int)ChildIconImageType.Icon_1;
                            // Colour follows the same pattern as the icon, but the fallback is
                            // ImgColor_4 both for a null colour and for one outside
                            // ChildIconColorType, whatever the gender.
                            child.ImgColor = data.ChildLst[i].ImgColor == null ? (int)ChildIconColorType.ImgColor_4 : System.Enum.IsDefined(typeof(ChildIconColorType), data.ChildLst[i].ImgColor) ? data.ChildLst[i].ImgColor : (int)ChildIconColorType.ImgColor_4;
                        }
                        childList.Add(child);
                        // Examination schedules are generated only for a child with a non-empty
                        // Birthday, which in this loop means a non-fetal child whose server record
                        // carried one.
                        if (!string.IsNullOrEmpty(child.Birthday))
                        {
                            var infantMedicalExaminationLogic = new InfantMedicalExaminationLogic(_connection);
                            // Every value of InfantMedicalExaminationEnum is tried.
                            // CalculateExaminationDate returns an empty string for examinations
                            // that yield no date, and those are skipped.
                            foreach (int examinationId in Enum.GetValues(typeof(InfantMedicalExaminationEnum)))
                            {
                                var examinationDate = infantMedicalExaminationLogic.CalculateExaminationDate(child.Birthday, examinationId);
                                if (!string.IsNullOrEmpty(examinationDate))
                                {
                                    // The date is expected in yyyy/MM/dd form: removing the
                                    // slashes and appending "0800" gives yyyyMMdd0800, that is
                                    // 08:00 on the same day. SubCategory records which examination
                                    // the row is for.
                                    scheduleLst.Add(new Schedule
                                    {
                                        ScheduleType = (int)ScheduleTypeEnum.OnlyCurrentDaySchedule,
                                        ScheduleDate = examinationDate,
                                        ScheduleDatetime = examinationDate.Replace("/", "") + "0800",
                                        Reservation = "乳幼児健診(一般)",
                                        Category = (int)ScheduleCategoryEnum.NormalInfantMedicalExamination,
                                        Childs = child.ChildId,
                                        SubCategory = examinationId,
                                        RegistDate = timestamp,
                                        UpdateDate = timestamp
                                    });
                                }
                            }
                        }
                    }
                    // Children are inserted in one batch after the loop, while their examination
                    // schedules wait in scheduleLst until the shared insert at the end.
                    childDao.InsertAll(childList, false);
                }

                // 乳児健診スケジュールをすでに登録した場合、バックアップを考慮して、スケジュールの操作をすべて乳児健診に限定する、もしくは自己入力カレンダー登録があった場合
                if (data.InfantMedicalExaminationLst != null)
                {
                    // These server-side examination entries are added alongside the locally
                    // computed ones, with a different Category, so both kinds can exist for the
                    // same child.
                    foreach (var item in data.InfantMedicalExaminationLst)
                    {
                        // The server date is converted by DateUtil, and entries whose date can't
                        // be converted come back empty and produce no schedule.
                        var tempDate = DateUtil.YyyyMMddWithSlashStringFromDashboardDate(item.ExaminationDate);
                        if (!string.IsNullOrEmpty(tempDate))
                        {
                            scheduleLst.Add(new Schedule
                            {
                                ScheduleType = (int)ScheduleTypeEnum.AllSchedule,
                                ScheduleDate = tempDate,
                                ScheduleDatetime = tempDate.Replace("/", "") + "0800",
                                Reservation = item.Title,
                                Category = (int)ScheduleCategoryEnum.CMSInfantMedicalExamination,
                                ForeignId = item.ID,
                                Childs = item.ChildID,
                                RegistDate = timestamp,
                                UpdateDate = timestamp
                            });
                        }
                    }
                }

                // 予防接種イベント呼出
                if (data.ChildEventList != null && data.ChildEventList.Count > 0)
                {
                    foreach (var schedule in data.ChildEventList)
                    {
                        // Event rows keep the server ScheduleID as ForeignId and the event Status
                        // as SubCategory. Unlike the child-derived rows, they get no RegistDate or
                        // UpdateDate here.
                        scheduleLst.Add(new Schedule
                        {
                            Category = (int)ScheduleCategoryEnum.Event,
                            SubCategory = schedule.Status,
                            ScheduleType = (int)ScheduleTypeEnum.AllSchedule,
                            ForeignId = schedule.ScheduleID.ToString(),
                            Reservation = schedule.Title,
                            ScheduleDate = schedule.EventDate.ToString("yyyy/MM/dd"),
                            ScheduleDatetime = schedule.EventDate.ToString("yyyy/MM/dd").Replace("/", "") + "0800",
                        });
                    }
                }

                // 妊婦健診予約イベント
                if (SettingsManager.Settings.PregnancyDiagnosisEnabled)
                {
                    // Both maternity lists are read only when PregnancyDiagnosisEnabled is on;
                    // with the setting off they are ignored even if the server sent them, and the
                    // table clear above has already removed older ones.
                    if (data.MHScheduleLst != null && data.MHScheduleLst.Count > 0)
                    {
                        foreach (var schedule in data.MHScheduleLst)
                        {
                            // Hospital reservations use SubCategory 0 and AllSchedule. The server
                            // record ID goes into Memo, while ForeignId holds the hospital ID.
                            scheduleLst.Add(new Schedule
                            {
                                Category = (int)ScheduleCategoryEnum.MaternityHealthExamination,
                                SubCategory = 0,
                                ScheduleType = (int)ScheduleTypeEnum.AllSchedule,
                                ForeignId = schedule.HospitalID,
                                Reservation = schedule.HospitalName,
                                ScheduleDate = schedule.ScheduleDate.ToString("yyyy/MM/dd"),
                                Childs = schedule.FetusID,
                                Memo = schedule.ID,
                                ScheduleDatetime = schedule.ScheduleDate.ToString("yyyy/MM/dd").Replace("/", "") + "0800",
                            });
                        }
                    }

                    // 妊婦健診受診記録
                    if (data.MaternityHealthCheckLst != null && data.MaternityHealthCheckLst.Count > 0)
                    {
                        foreach (var schedule in data.MaternityHealthCheckLst)
                        {
                            // Check-up records use SubCategory 1, NoSchedule and a time suffix of
                            // "0000" rather than "0800", which sets them apart from reservations
                            // in the same category.
                            scheduleLst.Add(new Schedule
                            {
                                Category = (int)ScheduleCategoryEnum.MaternityHealthExamination,
                                SubCategory = 1,
                                ScheduleType = (int)ScheduleTypeEnum.NoSchedule,
                                ScheduleDate = schedule.Date.ToString("yyyy/MM/dd"),
                                Childs = schedule.FetusID,
                                Memo = schedule.ID,
                                ScheduleDatetime = schedule.Date.ToString("yyyy/MM/dd").Replace("/", "") + "0000",
                            });
                        }
                    }
                }

                // 自己入力カレンダーメモ
                if (data.CalendarMemoLst != null && data.CalendarMemoLst.Count > 0)
                {
                    foreach (var schedule in data.CalendarMemoLst)
                    {
                        // Free-text memos keep only date, text and the Memo category, with no
                        // child link or foreign id.
                        scheduleLst.Add(new Schedule
                        {
                            ScheduleDate = schedule.Date.ToString("yyyy/MM/dd"),
                            ScheduleDatetime = schedule.Date.ToString("yyyy/MM/dd").Replace("/", "") + "0800",
                            Category = (int)ScheduleCategoryEnum.Memo,
                            ScheduleType = (int)ScheduleTypeEnum.NoSchedule,
                            Memo = schedule.Memo
                        });
                    }
                }

                //ワクチンスケジュール
                lGVaccineRecordDao.DeleteAll();
                // The vaccine record table was cleared on the line before whatever the server
                // sent, so an empty or missing list leaves no vaccine records locally.
                if (data.ChildVaccineScheduleLst != null && data.ChildVaccineScheduleLst.Count > 0)
                {
                    var lgVaccineRecordLst = new List<LGVaccineRecord>();

                    foreach (var record in data.ChildVaccineScheduleLst)
                    {
                        // A record with none of the three dates is skipped entirely: it produces
                        // neither a vaccine record nor a schedule row.
                        if (!record.ScheduledDate.HasValue &&
                            !record.CompletionDate.HasValue &&
                            !record.ReservationDate.HasValue)
                        {
                            continue;
                        }
                        lgVaccineRecordLst.Add(new LGVaccineRecord
                        {
                            RecordId = record.ID,
                            ChildId = record.ChildID,
                            VaccineId = record.VaccineID,
                            VaccineName = record.VaccineName,
                            Phase = record.Phase,
                            Step = record.Step,
                            Year = record.Year,
                            ScheduledDate = record.ScheduledDate,
                            CompletionDate = record.CompletionDate,
                            ReservationDate = record.ReservationDate
                        });

                        // ワクチンスケジュール ・優先順位1:完了日  2:予定日  3：時期日
                        var cDate = record.ScheduledDate.HasValue ? record.ScheduledDate.Value.ToString("yyyy/MM/dd") : "";
                        // These defaults apply to a record that has no completion date and falls
                        // outside both branches below.
                        var type = (int)ScheduleTypeEnum.NoSchedule;
                        var reservation = "";
                        var subCategory = (int)VaccineStatus.Suitable;
                        var foreignId = "";

                        // 予定日に該当する場合
                        if (record.ScheduledDate != null && record.CompletionDate == null)
                        {
                            // Scheduled but not completed: the row shows on the calendar as a
                            // planned date. A record with both ScheduledDate and ReservationDate
                            // takes this branch, and its ReservationDate is then used only in the
                            // stored vaccine record, not in the schedule row.
                            type = (int)ScheduleTypeEnum.AllSchedule;
                            reservation = "予定日";
                            subCategory = (int)VaccineStatus.Program;
                            foreignId = "";
                        }
                        // 予定日、完了日に該当しない場合
                        else if (record.ScheduledDate == null && record.CompletionDate == null)
                        {
                            // Only when neither scheduled nor completion date exists does the
                            // reservation date take over. It is shown on its own day only, and
                            // ForeignId carries the VaccineID.
                            if (record.ReservationDate != null)
                            {
                                cDate = record.ReservationDate.GetValueOrDefault().ToString("yyyy/MM/dd");
                                type = (int)ScheduleTypeEnum.OnlyCurrentDaySchedule;
                                reservation = "時期日";
                                subCategory = (int)VaccineStatus.Suitable;
                                foreignId = record.VaccineID;
                            }
                        }
                        // This check runs after the others regardless of what they chose, so a
                        // completion date always wins. A record with both ScheduledDate and
                        // CompletionDate first takes the scheduled branch, then this one
                        // overwrites the date, type, label and status with the completion values.
                        if (record.CompletionDate != null)
                        {
                            cDate = record.CompletionDate.Value.ToString("yyyy/MM/dd");
                            subCategory = (int)VaccineStatus.Complete;
                            type = (int)ScheduleTypeEnum.NoSchedule;
                            reservation = "完了日";
                            foreignId = "";
                        }

                        // Every record that got past the skip above yields exactly one schedule
                        // row, so vaccine records and vaccine schedule rows match one to one.
                        scheduleLst.Add(new Schedule
                        {
                            ForeignId = foreignId,
                            ScheduleType = type,
                            ScheduleDate = cDate,
                            ScheduleDatetime = cDate.Replace("/", "") + "0800",
                            Reservation = reservation,
                            Category = (int)ScheduleCategoryEnum.Vaccine,
                            SubCategory = subCategory,
                            Childs = record.ChildID,
                            RegistDate = timestamp,
                            UpdateDate = timestamp
                        });
                    }
                    // Vaccine records are inserted here, separately from their schedule rows,
                    // which wait for the shared insert at the end.
                    lGVaccineRecordDao.InsertAll(lgVaccineRecordLst, false);
                }

                //マイプラン
                myPlanDao.DeleteAll();
                // The plan table is always cleared, but it is refilled only when ShowMyPlan is on,
                // so turning the setting off leaves the table empty after the next sync.
                if (SettingsManager.Settings.ShowMyPlan)
                {
                    if (data.MyPlanLst != null && data.MyPlanLst.Count > 0)
                    {
                        List<MyPlan> myPlanLst = new List<MyPlan>();
                        foreach (var plan in data.MyPlanLst)
                        {
                            // A null message becomes an empty string. The dates here are
                            // yyyy/MM/dd strings from DateTime.Now, not the shared timestamp used
                            // for other tables.
                            myPlanLst.Add(new MyPlan
                            {
                                ChildId = plan.FetusChildID,
                                Plan = plan.Message ?? string.Empty,
                                LinkUrl = plan.LinkUrl,
                                RegistDate = DateTime.Now.ToString("yyyy/MM/dd"),
                                UpdateDate = DateTime.Now.ToString("yyyy/MM/dd")
                            });
                        }

                        myPlanDao.InsertAll(myPlanLst, false);
                    }
                }

                //マイプラン
                myPlanForRandomDao.DeleteAll();
                // The random-plan list is not gated by any setting, unlike the plan list above.
                if (data.MyPlanLstForRandom != null && data.MyPlanLstForRandom.Count > 0)
                {
                    List<MyPlanForRandom> myPlanForRandomLst = new List<MyPlanForRandom>();
                    foreach (var plan in data.MyPlanLstForRandom)
                    {
                        myPlanForRandomLst.Add(new MyPlanForRandom
                        {
                            ChildId = plan.FetusChildID,
                            Plan = plan.Message ?? string.Empty,
                            LinkUrl = plan.LinkUrl,
                            RegistDate = DateTime.Now.ToString("yyyy/MM/dd"),
                            UpdateDate = DateTime.Now.ToString("yyyy/MM/dd")
                        });
                    }

                    myPlanForRandomDao.InsertAll(myPlanForRandomLst, false);
                }

                //保健師情報
                healthCareNurseDao.DeleteAll();
                // Nurse info is kept only when MyNurseRegistrationEnabled is on and the server
                // sent the object.
                if (SettingsManager.Settings.MyNurseRegistrationEnabled && data.MyPublicNurseInfo != null)
                {
                    // At least one of Name, Area or AreaManager must be non-null; an object with
                    // all three null inserts nothing, so the table stays empty.
                    if (data.MyPublicNurseInfo.Name != null || 
                        data.MyPublicNurseInfo.Area != null ||
                        data.MyPublicNurseInfo.AreaManager != null)
                    {
                        var nurse = new HealthCareNurse
                        {
                            NurseName = data.MyPublicNurseInfo.Name,
                            AreaManager = data.MyPublicNurseInfo.AreaManager,
                            Area = data.MyPublicNurseInfo.Area
                        };
                        healthCareNurseDao.Insert(nurse);
                    }
                }


                //日時予約情報
                injectionReservationDao.DeleteAll();
                // Injection reservations are always cleared and then rebuilt from the server list,
                // with the shared timestamp as both dates.
                if (data.ChildInjectionReservationLst != null && data.ChildInjectionReservationLst.Count > 0)
                {
                    List<InjectionReservation> reservationList = new List<InjectionReservation>();
                    foreach (var reservation in data.ChildInjectionReservationLst)
                    {
                        reservationList.Add(new InjectionReservation
                        {
                            Id = reservation.Id,
                            ChildId = reservation.ChildID,
                            ReservationDate = reservation.ReservationDate,
                            OperationDate = reservation.OperationDate,
                            ReservationStatus = reservation.ReservationStatus,
                            RegistDate = timestamp,
                            UpdateDate = timestamp,
                        });
                    }

                    injectionReservationDao.InsertAll(reservationList, false);
                }
                
                // All schedules gathered from children, examinations, events, maternity data,
                // memos and vaccines go in together as the last write before commit.
                scheduleDao.InsertAll(scheduleLst, false);

                _connection.Commit();
            }
            catch (Exception e)
            {
                // Any exception in the transaction undoes every delete and insert above and is
                // thrown again, so the settings and image updates below never run for a failed
                // sync.
                _connection.Rollback();
                throw e;
            }

            // IsVaccineLocalPushEnabled
            if (data.UserLGInfo.IsVaccineLocalPushEnabled)
            {
                // The vaccine push flag is stored as the string form of the bool ("True" or
                // "False"), following the local-government setting.
                Acr.Settings.Settings.Local.Set<string>("SettingServiceKey_IsVaccineLocalPushEnabled"
                    , true.ToString());
            }
            else
            {
                // 自治体設定がOFFなら常にOFF
                Acr.Settings.Settings.Local.Set<string>("SettingServiceKey_IsVaccineLocalPushEnabled"
                    , false.ToString());
            }

            // These two flags are stored as bools, not strings as above, so readers must ask for
            // the same type they were saved with.
            Acr.Settings.Settings.Local.Set("SettingServiceKey_IsShowSelviroLineLink",
                                               data.UserLGInfo.IsShowSelviroLineLink);

            Acr.Settings.Settings.Local.Set("SettingServiceKey_HasJiimoServicePermission",
                                               data.UserLGInfo.HasJiimoServicePermission);

            // With no children left, the saved child selection is removed so it can't point at a
            // child that no longer exists.
            if (data.ChildLst == null || data.ChildLst.Count < 1)
            {
                Acr.Settings.Settings.Local.Remove("SelectedChildId");
            }

            // The title image and the IsShowByPriverel flag are both handled only when title
            // customizing is enabled; the flag is stored as a string.
            if (SettingsManager.Settings.TitleImageCustomizeEnabled)
            {
                TitleImageCustomize(data.UserLGInfo.TitleImgUrl, data.UserLGInfo.IsDefaultTitle);

                Acr.Settings.Settings.Local.Set("SettingServiceKey_IsShowByPriverel", data.UserLGInfo.IsShowByPriverel.ToString());
            }

            // Splash and logo updates return at once, and any download runs in the background
            // after SaveAllData has finished.
            if (SettingsManager.Settings.SplashImageCustomizeEnabled)
            {
                SplashImageCustomize(data.UserLGInfo.SplashImgUrl);
            }

            if (SettingsManager.Settings.LogoImageCustomizeEnabled)
            {
                LogoImageCustomize(data.UserLGInfo.LogoImgUrl);
            }
        }

        /// <summary>
        /// Brings the local title image in line with the server URL. An empty URL deletes both
        /// image files and clears the related settings. A URL without "?common=true" means a
        /// local-government image; a URL with it means the shared common image, which is downloaded
        /// only when isDefaultTitle is true.
        /// </summary>
        public void TitleImageCustomize(string url, bool isDefaultTitle)
        {
            var fileUtil = Mvx.Resolve<IFileUtil>();
            if (string.IsNullOrEmpty(url))
            {
                // Both the local-government and common files are removed, and all three settings
                // are set to empty strings, not removed.
                fileUtil.DeleteFile(Path.Combine(fileUtil.FilePath(), "TitleImage"));
                fileUtil.DeleteFile(Path.Combine(fileUtil.FilePath(), "TitleImage_Common"));
                Acr.Settings.Settings.Local.Set("SettingServiceKey_CommonTitleImgUrl", string.Empty);
                Acr.Settings.Settings.Local.Set("SettingServiceKey_TitleImgUrl", string.Empty);
                Acr.Settings.Settings.Local.Set("SettingServiceKey_IsCommonTitleImage", string.Empty);
                return;
            }

            // The presence of "?common=true" anywhere in the URL is what marks it as the shared
            // common image.
            if (!url.Contains(CommonImgQuery))
            {
                Acr.Settings.Settings.Local.Set("SettingServiceKey_IsCommonTitleImage", false.ToString());
                // A download starts only when the URL differs, ignoring case, from the last one
                // stored. Because DownloadImage clears the stored URL on failure, a failed
                // download is tried again on the next sync.
                if (!url.EqualsIgnoreCase(Acr.Settings.Settings.Local.Get<string>("SettingServiceKey_TitleImgUrl", string.Empty)))
                {
                    // Fire-and-forget: the method returns before the download ends, and the
                    // settings key is updated only once DownloadImage finishes.
                    Task.Run(async () =>
                    {
                        await DownloadImage(url, "SettingServiceKey_TitleImgUrl", "TitleImage", new TitleImageMessage(this));
                    });
                }
                return;
            }

            // A common image is downloaded to its own file, TitleImage_Common, and tracked under
            // its own settings key, so it does not replace the local-government file.
            if (isDefaultTitle)
            {
                Acr.Settings.Settings.Local.Set("SettingServiceKey_IsCommonTitleImage", true.ToString());
                if (!url.EqualsIgnoreCase(Acr.Settings.Settings.Local.Get<string>("SettingServiceKey_CommonTitleImgUrl", string.Empty)))
                {
                    Task.Run(async () =>
                    {
                        await DownloadImage(url, "SettingServiceKey_CommonTitleImgUrl", "TitleImage_Common", new TitleImageMessage(this));
                    });
                }
                return;
            }

            // At this point isDefaultTitle is always false, so this branch always runs. The flag
            // is set to common, but no download is started and the image files are left as they
            // are.
            if (!isDefaultTitle)
            {
                Acr.Settings.Settings.Local.Set("SettingServiceKey_IsCommonTitleImage",
                    true.ToString());
            }
        }

        /// <summary>
        /// Keeps the local logo file in step with the server URL. An empty URL deletes the file and
        /// removes the stored URL; a changed URL deletes the old file first and then downloads the
        /// new one, publishing a LogoImageMessage on success.
        /// </summary>
        public void LogoImageCustomize(string url)
        {
            var fileUtil = Mvx.Resolve<IFileUtil>();
            if (string.IsNullOrEmpty(url))
            {
                fileUtil.DeleteFile(Path.Combine(fileUtil.FilePath(), "LogoImage"));
                Acr.Settings.Settings.Local.Remove("SettingServiceKey_LogoImgUrl");
                return;
            }

            if (!url.EqualsIgnoreCase(Acr.Settings.Settings.Local.Get<string>("SettingServiceKey_LogoImgUrl", string.Empty)))
            {
                // The old file is deleted before the download begins, so until the background
                // download finishes there is no logo file on disk.
                fileUtil.DeleteFile(Path.Combine(fileUtil.FilePath(), "LogoImage"));
                Task.Run(async () =>
                {
                    await DownloadImage(url, "SettingServiceKey_LogoImgUrl", "LogoImage", new LogoImageMessage(this));
                });
            }
        }

        /// <summary>
        /// Same URL comparison as the logo, but the old splash file is kept until the download
        /// overwrites it, and no message is published when it finishes.
        /// </summary>
        public void SplashImageCustomize(string url)
        {
            var fileUtil = Mvx.Resolve<IFileUtil>();
            if (string.IsNullOrEmpty(url))
            {
                fileUtil.DeleteFile(Path.Combine(fileUtil.FilePath(), "SplashImage"));
                Acr.Settings.Settings.Local.Remove("SettingServiceKey_SplashImgUrl");
                return;
            }

            if (!url.EqualsIgnoreCase(Acr.Settings.Settings.Local.Get<string>("SettingServiceKey_SplashImgUrl", string.Empty)))
            {
                Task.Run(async () =>
                {
                    await DownloadImage(url, "SettingServiceKey_SplashImgUrl", "SplashImage");
                });
            }
        }

        /// <summary>
        /// Downloads url into fileName under the app's file path. On FileStateEnum.OK the URL is
        /// stored under settingKey and the optional message is published. Any other result stores
        /// an empty string, so the next URL comparison differs and the download is tried again.
        /// </summary>
        public async Task DownloadImage(string url, string settingKey, string fileName, MvxMessage message = null)
        {
            if ((await Mvx.Resolve<IFileDownloadManager>().DownloadFile(url, Path.Combine(Mvx.Resolve<IFileUtil>().FilePath(), fileName))).Equals(FileStateEnum.OK))
            {
                // The URL is stored only after the file is on disk, so a stored URL always refers
                // to a file that was fully downloaded.
                Acr.Settings.Settings.Local.Set(settingKey, url);

                if (message != null)
                {
                    Mvx.Resolve<IMvxMessenger>().Publish(message);
                }
            }
            else
            {
                // A failed download clears the stored URL but leaves any file already on disk in
                // place.
                Acr.Settings.Settings.Local.Set(settingKey, String.Empty);
            }
        }

        /// <summary>Profile情報登録</summary>
        /// <param name="sessionID">sessionID</param>
        /// <param name="data">Profileの情報</param>
        public async Task<LoginProfileResponse> LoginProfile(LoginProfileRequest data, string sessionID)
        {
            // Registers the parent profile using the session cookie only, since no access token is
            // passed, and returns the server reply. It has no 400 branch, so a 400 falls to the
            // final else and returns the server's error body or the reason phrase.
            LoginProfileResponse response = new LoginProfileResponse() { ErrorCode = "" };
            var responseResult = await GetResponseAsync(LoginProfileApi, "POST", data, null, sessionID);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var loginProfileResponse = await Task<LoginProfileResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<LoginProfileResponse>(responseResult.ResponseValue);
                });
                if (loginProfileResponse != null)
                {
                    loginProfileResponse.Status = true;
                    return loginProfileResponse;
                }
                else if (loginProfileResponse == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.Unauthorized;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "更新失敗しました。";
            }
            else
            {
                var loginProfileResponse = JsonConvertUtil.DeserializeToObject<LoginProfileResponse>(responseResult.ResponseValue);
                if (loginProfileResponse != null)
                {
                    response = loginProfileResponse;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }

        /// <summary>エリア情報登録</summary>
        /// <param name="accessToken">アクセストークン	</param>
        /// <param name="data">Areaの情報</param>
        public async Task<LoginFetusResponse> LoginFetus(LoginFetusRequest data, string accessToken)
        {
            // Registers an expected child (fetus) with the access token, following the same status
            // ladder as LoginProfile: 200, 401, exception, then the error body.
            LoginFetusResponse response = new LoginFetusResponse() { ErrorCode = "" };
            var responseResult = await GetResponseAsync(LoginFetusApi, "POST", data, accessToken);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var data2 = await Task<LoginFetusResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<LoginFetusResponse>(responseResult.ResponseValue);
                });
                if (data2 != null)
                {
                    data2.Status = true;
                    return data2;
                }
                else if (data2 == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.Unauthorized;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "更新失敗しました。";
            }
            else
            {
                var data2 = JsonConvertUtil.DeserializeToObject<LoginFetusResponse>(responseResult.ResponseValue);
                if (data2 != null)
                {
                    response = data2;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }

        /// <summary>子供の姓名登録</summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <param name="data">Areaの情報</param>
        public async Task<LoginChildResponse> LoginChild(LoginChildRequest data, string accessToken)
        {
            // Registers a child with the access token, with the same branches as LoginFetus.
            LoginChildResponse response = new LoginChildResponse() { ErrorCode = "" };
            var responseResult = await GetResponseAsync(LoginChildApi, "POST", data, accessToken);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var data2 = await Task<LoginChildResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<LoginChildResponse>(responseResult.ResponseValue);
                });
                if (data2 != null)
                {
                    data2.Status = true;
                    return data2;
                }
                else if (data2 == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.Unauthorized;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "更新失敗しました。";
            }
            else
            {
                var data2 = JsonConvertUtil.DeserializeToObject<LoginChildResponse>(responseResult.ResponseValue);
                if (data2 != null)
                {
                    response = data2;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }

        /// <summary>自己入力カレンダー登録、更新、削除API</summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <param name="data">Memo</param>
        public async Task<CalendarMemoResponse> RegisterCalendarMemo(CalendarMemoRequest data, string accessToken)
        {
            // Sends one calendar memo change to the server with the access token; whether it adds,
            // updates or deletes is decided by the request contents, not by this method.
            CalendarMemoResponse response = new CalendarMemoResponse() { ErrorCode = "" };
            var responseResult = await GetResponseAsync(RegisterCalendarMemoApi, "POST", data, accessToken);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var data2 = await Task<CalendarMemoResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<CalendarMemoResponse>(responseResult.ResponseValue);
                });
                if (data2 != null)
                {
                    data2.Status = true;
                    return data2;
                }
                else if (data2 == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.Unauthorized;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "更新失敗しました。";
            }
            else
            {
                var data2 = JsonConvertUtil.DeserializeToObject<CalendarMemoResponse>(responseResult.ResponseValue);
                if (data2 != null)
                {
                    response = data2;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }

        /// <summary>郵便番号から住所が分かる</summary>
        /// <param name="zipCode">郵便番号</param>
        public async Task<LivingPlaceResponse> GetLivingPlaceAsync(string zipCode)
        {
            // No ErrorCode is set on this default object, unlike most calls here, and the call
            // sends neither token nor session.
            LivingPlaceResponse response = new LivingPlaceResponse();
            // The zip code is placed into the query as given, without Uri escaping, unlike
            // MedicalInstitutions.
            var url = string.Format(LivingPlaceApi, zipCode);
            var responseResult = await GetResponseAsync(url, "GET", null);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var data = await Task<LivingPlaceResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<LivingPlaceResponse>(responseResult.ResponseValue);
                });
                if (data != null)
                {
                    data.Status = true;
                    return data;
                }
                else if (data == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.NotFound)
            {
                // A 404 is reported as BaseResponse.NotFound with a fixed message, so callers can
                // tell an unknown zip code from a failed request.
                response.Status = false;
                response.ErrorCode = BaseResponse.NotFound;
                response.Message = "ZipCode存在しない。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "ZipCode取得失敗しました。";
            }
            else
            {
                var data = JsonConvertUtil.DeserializeToObject<LivingPlaceResponse>(responseResult.ResponseValue);
                if (data != null)
                {
                    response = data;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }

            return response;
        }

        /// <summary>引越し後自分の地域を届け出(所属保健師)手続き</summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <param name="data">所属保健師データ</param>
        public async Task<MyPublicHealthNurseResponse> RegisterPublicHealthNurse(MyPublicHealthNurseRequest data, string accessToken)
        {
            // Registers the user's area, and through it the assigned public health nurse, with the
            // access token. It follows the same four-way branch as the profile calls.
            MyPublicHealthNurseResponse response = new MyPublicHealthNurseResponse() { ErrorCode = "" };
            var responseResult = await GetResponseAsync(RegisterMyPublicHealthNurseApi, "POST", data, accessToken);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var items = await Task<MyPublicHealthNurseResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<MyPublicHealthNurseResponse>(responseResult.ResponseValue);
                });
                if (items != null)
                {
                    items.Status = true;
                    return items;
                }
                else if (items == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.Unauthorized;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "更新失敗しました。";
            }
            else
            {
                var items = JsonConvertUtil.DeserializeToObject<MyPublicHealthNurseResponse>(responseResult.ResponseValue);
                if (items != null)
                {
                    response = items;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }

        /// <summary>プッシュ情報の更新</summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <param name="data">プッシュ情報リスト</param>
        public async Task<BadgeTotalResponse> BadgeTotalAsync(string accessToken, List<BadgeTotalRequest> data)
        {
            // Posts the list of badge requests as a JSON array with the access token and returns
            // the server's badge reply.
            BadgeTotalResponse response = new BadgeTotalResponse() { ErrorCode = "" };
            // The list itself is the request object, so JsonConvertUtil serializes it as a
            // top-level array; an empty list is still sent as an empty array, while a null list
            // becomes an empty body.
            var responseResult = await GetResponseAsync(UpdateBadgeApi, "POST", data, accessToken);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var badgeTotalResponse = await Task<BadgeTotalResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<BadgeTotalResponse>(responseResult.ResponseValue);
                });
                if (badgeTotalResponse != null)
                {
                    badgeTotalResponse.Status = true;
                    return badgeTotalResponse;
                }
                else if (badgeTotalResponse == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.Unauthorized;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "更新失敗しました。";
            }
            else
            {
                var badgeTotalResponse = JsonConvertUtil.DeserializeToObject<BadgeTotalResponse>(responseResult.ResponseValue);
                if (badgeTotalResponse != null)
                {
                    response = badgeTotalResponse;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }
        /// <summary>リモートプッシュ情報の未読記録API</summary>
        /// <param name="accessToken">アクセストークン</param>
        /// <param name="data">プッシュ情報リスト</param>
        public async Task<CollectRemotePushInfoResponse> CollectRemotePushInfo(CollectRemotePushInfoRequest data, string accessToken)
        {
            // Reports read or unread push information to the server with the access token, using
            // the same branches as BadgeTotalAsync.
            CollectRemotePushInfoResponse response = new CollectRemotePushInfoResponse() { ErrorCode = "" };
            var responseResult = await GetResponseAsync(CollectRemotePushInfoApi, "POST", data, accessToken);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var items = await Task<CollectRemotePushInfoResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<CollectRemotePushInfoResponse>(responseResult.ResponseValue);
                });
                if (items != null)
                {
                    items.Status = true;
                    return items;
                }
                else if (items == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.Unauthorized)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.Unauthorized;
                response.Message = "ユーザー認証に失敗しました。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "更新失敗しました。";
            }
            else
            {
                var items = JsonConvertUtil.DeserializeToObject<CollectRemotePushInfoResponse>(responseResult.ResponseValue);
                if (items != null)
                {
                    response = items;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }
            return response;
        }

        /// <summary>DX参加用QRコード登録API</summary>
        public async Task<BaseResponse> SaveDecodedQRCode(QRCodeDecodeAPIRequest data, string accessToken)
        {
            // Unlike the other calls, the body of the reply is not parsed.
            var responseResult = await GetResponseAsync(DecodeQRCodeApi, "POST", data, accessToken);
            // Status is true only for exactly 200. Message is the reason phrase, or the exception
            // text when the request threw, so a failure of either kind still carries some
            // description.
            return new BaseResponse { Status = responseResult.StatusCode == HttpStatusCode.OK, Message = responseResult.Description };
        }

        /// <summary>予診票提出先の医療機関確認API</summary>
        public async Task<BaseResponse> MedicalInstitutions(string userID, string lgCode, string code, string accessToken)
        {
            // Each value is escaped and null becomes empty. For example, userID "a b&c" becomes
            // "a%20b%26c", so spaces or ampersands can't break the query or add stray parameters.
            var url = string.Format(MedicalInstitutionsApi, Uri.EscapeDataString(userID ?? ""), Uri.EscapeDataString(lgCode ?? ""), Uri.EscapeDataString(code ?? ""));
            var responseResult = await GetResponseAsync(url, "GET", null, accessToken);
            // As with SaveDecodedQRCode, only the status code matters; any body the server returns
            // is ignored.
            return new BaseResponse { Status = responseResult.StatusCode == HttpStatusCode.OK, Message = responseResult.Description };
        }

        /// <summary>ジャンル情報取得API</summary>
        /// <param name="lgCode">LGコード</param>
        public async Task<DeliveryGenreResponse> GetGenreInfoAsync(string lgCode)
        {
            // As with GetLivingPlaceAsync, ErrorCode is left unset here and the request carries no
            // token or session.
            DeliveryGenreResponse response = new DeliveryGenreResponse();
            var url = string.Format(GetGenreInfoApi, lgCode);
            // The lgCode is inserted into the query through string.Format without escaping. A 404
            // maps to BaseResponse.NotFound below.
            var responseResult = await GetResponseAsync(url, "GET", null);
            if (responseResult.StatusCode == HttpStatusCode.OK)
            {
                var genreInfo = await Task<DeliveryGenreResponse>.Run(() =>
                {
                    return JsonConvertUtil.DeserializeToObject<DeliveryGenreResponse>(responseResult.ResponseValue);
                });
                if (genreInfo != null)
                {
                    genreInfo.Status = true;
                    return genreInfo;
                }
                else if (genreInfo == null)
                {
                    response.Status = false;
                    response.Message = "JsonError";
                }
            }
            else if (responseResult.StatusCode == HttpStatusCode.NotFound)
            {
                response.Status = false;
                response.ErrorCode = BaseResponse.NotFound;
                response.Message = "GenreInfo存在しない。";
            }
            else if (responseResult.IsThrowsWebException)
            {
                response.Status = false;
                response.Message = "GenreInfo取得失敗しました。";
            }
            else
            {
                var data = JsonConvertUtil.DeserializeToObject<DeliveryGenreResponse>(responseResult.ResponseValue);
                if (data != null)
                {
                    response = data;
                }
                else
                {
                    response.Message = responseResult.Description;
                }
            }

            return response;
        }
    }
}
