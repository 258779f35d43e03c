// Stand-in for the app's backend API: every call DataSyncService makes, answered from the store and the seed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace ServiceHost
{
    /// <summary>One request: its body text and the helpers to read it.</summary>
    public class Call
    {
        public HttpContext Ctx { get; set; }
        public string Body { get; set; }

        public T Read<T>() where T : class
        {
            return string.IsNullOrWhiteSpace(Body) ? null : JsonConvert.DeserializeObject<T>(Body);
        }

        public string Header(string name)
        {
            var value = Ctx.Request.Headers[name].ToString();
            return value == "" ? null : value;
        }

        public string Cookie(string name) { return Ctx.Request.Cookies[name]; }

        public string Query(string name)
        {
            var value = Ctx.Request.Query[name].ToString();
            return value == "" ? null : value;
        }

        /// <summary>Absolute URL of a file under /files/, built from the request's own host.</summary>
        public string FileUrl(string relative)
        {
            return string.IsNullOrEmpty(relative) ? null : $"{Ctx.Request.Scheme}://{Ctx.Request.Host}/files/{relative}";
        }
    }

    public class Reply
    {
        public int Code { get; set; }
        public object Body { get; set; }
        /// <summary>When set, the answer sets the cookies session_id and AccessToken (the web token).</summary>
        public Session Session { get; set; }
    }

    public class Api
    {
        public static readonly JsonSerializerSettings Json = new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Unspecified };

        /// <summary>Provider names as they appear in the URLs and requests -> the display names the app stores.</summary>
        private static readonly Dictionary<string, string> Providers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "microsoft", "Microsoft" }, { "google", "Google" }, { "facebook", "Facebook" }, { "twitter", "Twitter" },
            { "appleid", "AppleId" }, { "uid", "uID" }, { "lnlnid", "LNLNId" }, { "originalid", "OriginalId" }, { "telbedexid", "TelbedexId" },
        };

        private const string AuthFailed = "ユーザー認証に失敗しました。";
        private readonly Store _store;
        private readonly Seed _seed;

        public Api(Store store, Seed seed)
        {
            _store = store;
            _seed = seed;
        }

        public void Map(WebApplication app)
        {
            Post(app, "api/appuser/CreateGuestAccount", CreateGuest);
            Post(app, "api/appuser/GuestUserLogin", GuestLogin);
            Post(app, "api/appuser/login", Login);
            Post(app, "api/appuser/refresh", Refresh);
            Post(app, "api/appuser/use{provider}login", c => ProviderLogin(c, (string)c.Ctx.Request.RouteValues["provider"]));
            Post(app, "api/appuser/registerprofile", RegisterProfile);
            Post(app, "api/appuser/RegisterProfileAndChildren", RegisterProfileAndChildren);
            Post(app, "api/AppChildren/RegisterChildrenAndDataSync", RegisterChildren);
            Post(app, "api/appchildren/fetusregister", c => WithUser(c, a => AddOne(a, c.Read<LoginFetusRequest>(), null)));
            Post(app, "api/appchildren/registerchild", c => WithUser(c, a => AddOne(a, null, c.Read<LoginChildRequest>())));
            Get(app, "api/appcomprehensiveinfo", AllData);
            Get(app, "api/Zip/Search", ZipSearch);
            Get(app, "api/AppLocalGovernment/DeliveryGenre", Genres);
            Post(app, "api/appUser/SetUserDeliveryGenres", SetGenres);
            Post(app, "api/AppUser/RegisterCalendarMemo", Memo);
            Post(app, "api/appmypublichealthnurse/register", Nurse);
            Post(app, "api/AppMultilLogin/IDCooperationInfo", c => WithUser(c, a => Ok(a.Links.Keys.ToList())));
            Post(app, "api/AppMultilLogin/Use{provider}Cooperation", c => Link(c, (string)c.Ctx.Request.RouteValues["provider"]));
            Post(app, "api/AppMultilLogin/IDCooperationDelete", Unlink);
            Post(app, "api/AppPush/UpdateBadge", Badge);
            Get(app, "api/CityNews/NewCount", CityNews);
            Post(app, "api/AppPush/Read", PushRead);
            Post(app, "api/AppDX/DecodeQRCode", DecodeQRCode);
            Get(app, "api/AppDX/MedicalInstitutions", MedicalInstitutions);

            Get(app, "admin/state", c => new Reply { Code = 200, Body = _store.State });
            Post(app, "admin/expire", c => Admin(c, t => t.ExpiresUtc = DateTime.UtcNow.AddSeconds(-1)));
            Post(app, "admin/revoke", c => Admin(c, t => t.Revoked = true));
            Post(app, "admin/vaccination", PlanVaccination);
            Get(app, "admin/badge", c => new Reply { Code = 200, Body = _store.State.Accounts.Where(a => c.Query("user") == null || a.UserID == c.Query("user"))
                .ToDictionary(a => a.UserID, BadgeTotal) });
        }

        private void Post(WebApplication app, string pattern, Func<Call, Reply> handler) { app.MapPost(pattern, ctx => Run(ctx, handler)); }
        private void Get(WebApplication app, string pattern, Func<Call, Reply> handler) { app.MapGet(pattern, ctx => Run(ctx, handler)); }

        private async Task Run(HttpContext ctx, Func<Call, Reply> handler)
        {
            string body;
            using (var reader = new StreamReader(ctx.Request.Body, Encoding.UTF8))
            {
                body = await reader.ReadToEndAsync();
            }
            Reply reply;
            lock (_store)
            {
                try
                {
                    reply = handler(new Call { Ctx = ctx, Body = body });
                }
                catch (JsonException e)
                {
                    reply = Fail(400, "不正なリクエストです。" + e.Message);
                }
                _store.Save();
            }
            if (reply.Session != null)
            {
                ctx.Response.Headers.Append("Set-Cookie", $"session_id={reply.Session.SessionID}; path=/; httponly");
                ctx.Response.Headers.Append("Set-Cookie", $"AccessToken={reply.Session.WebToken}; path=/");
            }
            ctx.Response.StatusCode = reply.Code;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            await ctx.Response.WriteAsync(JsonConvert.SerializeObject(reply.Body, Json));
        }

        private static Reply Ok(object data, Session session = null)
        {
            return new Reply { Code = 200, Body = new Envelope { Status = true, Data = data }, Session = session };
        }

        private static Reply Fail(int code, string message, string redirectUrl = null)
        {
            return new Reply { Code = code, Body = new Envelope { Status = false, Message = message, ErrorCode = code.ToString(), RedirectUrl = redirectUrl } };
        }

        /// <summary>Runs the action for the owner of the AccessToken header: unknown or revoked -> 401, expired -> 400.</summary>
        private Reply WithUser(Call c, Func<Account, Reply> action)
        {
            var token = _store.Token(c.Header("AccessToken"));
            var account = token == null || token.Revoked ? null : _store.Account(token.UserID);
            if (account == null)
            {
                return Fail(401, AuthFailed);
            }
            if (token.Expired)
            {
                return Fail(400, "アクセストークンの有効期限が切れています。");
            }
            return action(account);
        }

        // ---- sign-in and sessions ----

        private Reply CreateGuest(Call c)
        {
            var account = _store.NewAccount("Guest");
            account.GuestKey = Store.NewKey();
            return Ok(account.GuestKey, _store.NewSession(account.UserID));
        }

        private Reply GuestLogin(Call c)
        {
            var account = _store.ByGuestKey(c.Read<GuestLoginRequest>()?.Token);
            if (account == null)
            {
                return Fail(401, AuthFailed);
            }
            return Ok(Info<RefreshTokenDto>(account, _store.Issue(account.UserID).Value, c));
        }

        /// <summary>Web sign-in: the session cookie (or the web token in the AccessToken header) gets an app token.</summary>
        private Reply Login(Call c)
        {
            var session = _store.Session(c.Cookie("session_id"), c.Header("AccessToken"));
            if (session == null)
            {
                return Fail(401, AuthFailed);
            }
            var account = _store.Account(session.UserID);
            return Ok(LoginDto(account, account == null ? null : _store.Issue(account.UserID).Value, session, c));
        }

        /// <summary>A valid or expired (not revoked) token is exchanged for a new one; the old one then counts as expired.</summary>
        private Reply Refresh(Call c)
        {
            var token = _store.Token(c.Header("AccessToken"));
            var account = token == null || token.Revoked ? null : _store.Account(token.UserID);
            if (account == null)
            {
                return Fail(401, AuthFailed);
            }
            if (!token.Expired)
            {
                token.ExpiresUtc = DateTime.UtcNow;
            }
            return Ok(Info<RefreshTokenDto>(account, _store.Issue(account.UserID).Value, c));
        }

        /// <summary>Sign-in by a provider's token. A token the server hasn't seen answers without a UserID; its session
        /// stays pending until a profile is registered with it.</summary>
        private Reply ProviderLogin(Call c, string provider)
        {
            if (!Providers.TryGetValue(provider ?? "", out provider))
            {
                return Fail(404, "Not Found");
            }
            var request = c.Read<LoginRequest>();
            if (string.IsNullOrEmpty(request?.Token))
            {
                return Fail(400, "トークンがありません。");
            }
            var account = _store.ByLink(provider, request.Token);
            if (account == null)
            {
                var pending = _store.NewSession(null, provider, request.Token);
                return Ok(LoginDto(null, null, pending, c), pending);
            }
            account.LoginProvider = provider;
            var session = _store.NewSession(account.UserID);
            return Ok(LoginDto(account, _store.Issue(account.UserID).Value, session, c), session);
        }

        private LoginDto LoginDto(Account account, string token, Session session, Call c)
        {
            var dto = account == null ? new LoginDto { LoginProvider = session.PendingProvider } : Info<LoginDto>(account, token, c);
            dto.SessionID = session.SessionID;
            dto.AccessTokenForWEB = session.WebToken;
            return dto;
        }

        // ---- registration ----

        private Reply RegisterProfile(Call c)
        {
            var request = c.Read<LoginProfileRequest>();
            var session = _store.Session(c.Cookie("session_id"), null);
            Account account = null;
            var fail = ProfileOf(request, out var profile) ?? SessionAccount(session, out account);
            if (fail != null)
            {
                return fail;
            }
            account.Profile = profile;
            account.Genres = request.UserDeliveryGenre ?? account.Genres;
            var lg = _seed.LG(profile.LGCode);
            return Ok(new LoginProfileResponseData
            {
                AccessToken = _store.Issue(account.UserID).Value,
                UserID = account.UserID,
                LGCode = profile.LGCode,
                LGAppTitle = lg?.AppTitle,
                SessionID = session.SessionID,
                AccessTokenForWEB = session.WebToken,
            });
        }

        private Reply RegisterProfileAndChildren(Call c)
        {
            var request = c.Read<RegisterProfileAndChildrenRequest>();
            var children = new List<ChildRecord>();
            Account account = null;
            var fail = ProfileOf(request?.UserModel, out var profile)
                ?? ChildrenOf(request.FetusModel, request.ChildModelList, children)
                ?? SessionAccount(_store.Session(c.Cookie("session_id"), null), out account);
            if (fail != null)
            {
                return fail;
            }
            account.Profile = profile;
            account.Genres = request.UserModel.UserDeliveryGenre ?? account.Genres;
            account.Children.AddRange(children);
            return Ok(AllInfo(account, _store.Issue(account.UserID).Value, c));
        }

        private Reply RegisterChildren(Call c)
        {
            return WithUser(c, account =>
            {
                var request = c.Read<RegisterChildrenRequest>() ?? new RegisterChildrenRequest();
                var children = new List<ChildRecord>();
                var fail = ChildrenOf(request.FetusModel, request.ChildModelList, children);
                if (fail != null)
                {
                    return fail;
                }
                account.Children.AddRange(children);
                return Ok(AllInfo(account, c.Header("AccessToken"), c));
            });
        }

        private Reply AddOne(Account account, LoginFetusRequest fetus, LoginChildRequest child)
        {
            var children = new List<ChildRecord>();
            var fail = ChildrenOf(fetus, child == null ? null : new List<LoginChildRequest> { child }, children);
            if (fail != null || children.Count == 0)
            {
                return fail ?? Fail(400, "登録内容がありません。");
            }
            account.Children.AddRange(children);
            return Ok(children[0].ChildId);
        }

        /// <summary>The account a registration session stands for: a pending provider sign-in becomes a new account
        /// bound to that provider id. An account that already has a profile answers "アカウント登録済み".</summary>
        private Reply SessionAccount(Session session, out Account account)
        {
            account = session == null ? null : _store.Account(session.UserID);
            if (account == null && session?.PendingProvider != null)
            {
                account = _store.ByLink(session.PendingProvider, session.PendingProviderUser);
                if (account == null)
                {
                    account = _store.NewAccount(session.PendingProvider);
                    account.Links[session.PendingProvider] = session.PendingProviderUser;
                }
                session.UserID = account.UserID;
            }
            if (account == null)
            {
                return Fail(401, AuthFailed);
            }
            return account.Profile != null ? Fail(400, "アカウント登録済み") : null;
        }

        private Reply ProfileOf(LoginProfileRequest request, out Profile profile)
        {
            profile = null;
            if (request == null)
            {
                return Fail(400, "プロフィールがありません。");
            }
            var place = string.IsNullOrEmpty(request.ZipCode) ? null : _seed.Place(request.ZipCode, request.Address);
            if (!string.IsNullOrEmpty(request.ZipCode) && place == null)
            {
                return Fail(400, "郵便番号が見つかりません。");
            }
            var birthday = DateOf(request.BirthYear, request.BirthMonth, request.BirthDay);
            profile = new Profile
            {
                Name = request.Name,
                ZipCode = place?.ZipCode,
                Address = request.Address,
                LGCode = place?.LGCode,
                Sex = request.Sex,
                Birthday = birthday?.Year > 1 ? birthday : null,
                MailAddress = request.MailAddress,
            };
            return null;
        }

        private Reply ChildrenOf(LoginFetusRequest fetus, List<LoginChildRequest> children, List<ChildRecord> into)
        {
            if (fetus != null)
            {
                var due = DateOf(fetus.BirthYear, fetus.BirthMonth, fetus.BirthDay);
                if (due == null)
                {
                    return Fail(400, "出産予定日が正しくありません。");
                }
                into.Add(new ChildRecord { ChildId = Guid.NewGuid().ToString(), ChildType = 0, Name = fetus.Name, Sex = fetus.Sex, Date = due.Value, MomWeight = fetus.MomWeight, MomHeight = fetus.MomHeight });
            }
            foreach (var child in children ?? new List<LoginChildRequest>())
            {
                var birthday = DateOf(child.BirthYear, child.BirthMonth, child.BirthDay);
                if (birthday == null || birthday > DateTime.Today)
                {
                    return Fail(400, "生年月日が正しくありません。");
                }
                into.Add(new ChildRecord
                {
                    ChildId = Guid.NewGuid().ToString(), ChildType = 1, Name = child.Name, Sex = child.Sex, Date = birthday.Value,
                    BloodType = child.BloodType, Rh = child.Rh, Icon = child.Icon, ImgColor = child.ImgColor,
                });
            }
            return null;
        }

        private static DateTime? DateOf(string year, string month, string day)
        {
            if (int.TryParse(year, out var y) && int.TryParse(month, out var m) && int.TryParse(day, out var d)
                && y >= 1 && y <= 9999 && m >= 1 && m <= 12 && d >= 1 && d <= DateTime.DaysInMonth(y, m))
            {
                return new DateTime(y, m, d);
            }
            return null;
        }

        // ---- data ----

        /// <summary>All data; a user whose local government has closed its service is sent to the close page once (403).</summary>
        private Reply AllData(Call c)
        {
            return WithUser(c, account =>
            {
                var lg = _seed.LG(account.Profile?.LGCode);
                if (!string.IsNullOrEmpty(lg?.CloseRedirectUrl) && !account.CloseNoticeShown)
                {
                    account.CloseNoticeShown = true;
                    return Fail(403, "Forbidden", lg.CloseRedirectUrl);
                }
                return Ok(AllInfo(account, c.Header("AccessToken"), c));
            });
        }

        private AllInfoData AllInfo(Account account, string token, Call c)
        {
            var lg = _seed.LG(account.Profile?.LGCode) ?? new LocalGovernment();
            var today = DateTime.Today;
            var born = account.Children.Where(x => x.ChildType == 1).ToList();
            var plans = account.Children.SelectMany(x => Guides(x, today).Where(g => g.Plan != null)
                .Select(g => new LGMyPlanModel { FetusChildID = x.ChildId, Message = g.Plan, LinkUrl = g.LinkUrl })).ToList();
            return new AllInfoData
            {
                UserLGInfo = Info<UserLGInfo>(account, token, c),
                AnniversaryLst = new List<object>(),
                NotificationLst = lg.Notifications.OrderByDescending(n => n.Date).Select(n => new Notification { Id = n.Id, NotificationId = n.Id, Title = n.Title, Type = n.Type, LinkURL = n.LinkURL, Date = n.Date, ItemId = n.ItemId }).ToList(),
                ChildLst = account.Children.Select((x, i) => new Child
                {
                    Id = i + 1,
                    ChildId = x.ChildId,
                    Name = x.Name,
                    Gender = x.Sex,
                    ChildType = x.ChildType,
                    ExpectedBirthday = x.ChildType == 0 ? x.Date.ToString("yyyy/MM/dd") : null,
                    Birthday = x.ChildType == 1 ? x.Date.ToString("yyyy/MM/dd") : null,
                    UsefulInfo = Guides(x, today).Select(g => g.UsefulInfo).FirstOrDefault(s => s != null),
                    Icon = x.Icon,
                    ImgColor = x.ImgColor,
                }).ToList(),
                InfantMedicalExaminationLst = born.SelectMany(x => lg.CheckUps.Select(e => new WebInfantMedicalExamination
                {
                    ID = e.ID + "_" + x.ChildId,
                    Title = e.Title,
                    ExaminationDate = x.Date.AddMonths(e.AgeMonths).AddDays(e.AgeDays).ToString("yyyy-MM-dd'T'HH:mm:ss"),
                    ExaminationPlace = e.Place,
                    BringingThing = e.BringingThing,
                    ExaminationContent = e.Content,
                    ChildID = x.ChildId,
                })).ToList(),
                ChildEventList = lg.Events.Select(e => new ChildEventModel { ScheduleID = e.ScheduleID, EventDate = NextDay(e.Day, today), Title = e.Title, Status = e.Status }).ToList(),
                MHScheduleLst = new List<object>(),
                MaternityHealthCheckLst = new List<object>(),
                MyPlanLst = plans.GroupBy(x => x.FetusChildID).Select(g => g.First()).ToList(),
                MyPlanLstForRandom = plans,
                CalendarMemoLst = account.Memos.OrderBy(x => x.Date).ToList(),
                MyPublicNurseInfo = account.Nurse,
                ChildVaccineScheduleLst = born.SelectMany(x => _seed.VaccineSchedules.Select(v =>
                {
                    var due = x.Date.AddMonths(v.AgeMonths).AddDays(v.AgeDays);
                    var dose = x.Vaccinations.FirstOrDefault(d => d.VaccineID == v.VaccineID && d.Phase == v.Phase && d.Step == v.Step);
                    return new ChildVaccineScheduleResponse { ChildID = x.ChildId, VaccineID = v.VaccineID, VaccineName = v.VaccineName, Phase = v.Phase, Step = v.Step, Year = due.Year.ToString(), ReservationDate = due, ScheduledDate = dose?.ScheduledDate, CompletionDate = dose?.CompletionDate };
                })).ToList(),
                ChildInjectionReservationLst = new List<object>(),
            };
        }

        /// <summary>The account's user and local-government fields, in any of the shapes that carry them.</summary>
        private T Info<T>(Account account, string token, Call c) where T : RefreshTokenDto, new()
        {
            var lg = _seed.LG(account.Profile?.LGCode);
            var dto = new T
            {
                AccessToken = token,
                UserID = account.UserID,
                LGCode = account.Profile?.LGCode,
                CityName = lg?.CityName,
                LGAppTitle = lg?.AppTitle,
                ZipCode = account.Profile?.ZipCode,
                IsDefaultTitle = lg?.IsDefaultTitle ?? true,
                IsVaccineLocalPushEnabled = lg?.IsVaccineLocalPushEnabled ?? false,
            };
            switch (dto)
            {
                case LoginDto login:
                    login.LoginProvider = account.LoginProvider;
                    login.HasJiimoServicePermission = lg?.HasJiimoServicePermission ?? false;
                    break;
                case UserLGInfo info:
                    info.TitleImgUrl = c.FileUrl(lg?.TitleImg);
                    info.LogoImgUrl = c.FileUrl(lg?.LogoImg);
                    info.SplashImgUrl = c.FileUrl(lg?.SplashImg);
                    info.IsShowByPriverel = lg?.IsShowByPriverel ?? false;
                    info.HasJiimoServicePermission = info.HasLannenexServicePermission = lg?.HasJiimoServicePermission ?? false;
                    info.IsShowSelviroLineLink = lg?.IsShowSelviroLineLink ?? false;
                    info.RedirectionUrlList = lg?.RedirectionUrlList ?? new List<RedirectUrlInfo>();
                    break;
                case CooperationInfo link:
                    link.LoginProvider = account.LoginProvider;
                    link.TitleImgUrl = c.FileUrl(lg?.TitleImg);
                    link.LogoImgUrl = c.FileUrl(lg?.LogoImg);
                    link.SplashImgUrl = c.FileUrl(lg?.SplashImg);
                    link.IsShowByPriverel = lg?.IsShowByPriverel ?? false;
                    link.HasJiimoServicePermission = lg?.HasJiimoServicePermission ?? false;
                    link.RedirectionUrlList = lg?.RedirectionUrlList ?? new List<RedirectUrlInfo>();
                    break;
            }
            return dto;
        }

        /// <summary>The guides for a child's age in whole months (a fetus counts negative months to its due date).</summary>
        private IEnumerable<AgeGuide> Guides(ChildRecord child, DateTime today)
        {
            var months = (today.Year - child.Date.Year) * 12 + today.Month - child.Date.Month - (today.Day < child.Date.Day ? 1 : 0);
            return _seed.AgeGuides.Where(g => g.FromMonths <= months && months <= g.ToMonths);
        }

        private static DateTime NextDay(int day, DateTime today)
        {
            for (var month = new DateTime(today.Year, today.Month, 1); ; month = month.AddMonths(1))
            {
                var date = month.AddDays(Math.Min(day, DateTime.DaysInMonth(month.Year, month.Month)) - 1);
                if (date >= today)
                {
                    return date;
                }
            }
        }

        private Reply ZipSearch(Call c)
        {
            var entries = _seed.Zip(c.Query("ZipCode"));
            if (entries.Count == 0)
            {
                return Fail(404, "ZipCode存在しない。");
            }
            return Ok(entries.Select(x => new LivingPlace { State = x.State, City = x.City, Address = x.Address, LGCode = x.LGCode }).ToList());
        }

        private Reply Genres(Call c)
        {
            var lg = _seed.LG(c.Query("lgCode"));
            if (lg == null)
            {
                return Fail(404, "GenreInfo存在しない。");
            }
            return Ok(new DeliveryGenre { DeliveryGenres = lg.DeliveryGenres.OrderBy(x => x.Order).ToList() });
        }

        private Reply SetGenres(Call c)
        {
            return WithUser(c, account =>
            {
                var genres = c.Read<LoginUserDeliveryGenreRequest>()?.UserDeliveryGenre ?? new int[0];
                var lg = _seed.LG(account.Profile?.LGCode);
                if (lg != null && genres.Any(id => lg.DeliveryGenres.All(x => x.GenreID != id)))
                {
                    return Fail(400, "配信ジャンルが正しくありません。");
                }
                account.Genres = genres;
                return Ok("OK");
            });
        }

        /// <summary>Registers, updates or (with an empty memo) deletes the memo of a day.</summary>
        private Reply Memo(Call c)
        {
            return WithUser(c, account =>
            {
                var request = c.Read<CalendarMemoRequest>();
                if (request == null)
                {
                    return Fail(400, "メモがありません。");
                }
                account.Memos.RemoveAll(x => x.Date.Date == request.Date.Date);
                if (!string.IsNullOrEmpty(request.Memo))
                {
                    account.Memos.Add(new CalendarMemo { Date = request.Date.Date, Memo = request.Memo });
                }
                return Ok("OK");
            });
        }

        private Reply Nurse(Call c)
        {
            return WithUser(c, account =>
            {
                var request = c.Read<MyPublicHealthNurseRequest>();
                if (request == null)
                {
                    return Fail(400, "保健師情報がありません。");
                }
                account.Nurse = new MyPublicHealthNurseModel { Name = request.Name, AreaManager = request.AreaManagerName, Area = request.Area };
                request.UserID = account.UserID;
                return Ok(request);
            });
        }

        // ---- ID links ----

        /// <summary>Links a provider id to the token's account; an id linked to another account answers "UnavailableID".
        /// A guest that links an id becomes that login type.</summary>
        private Reply Link(Call c, string provider)
        {
            if (!Providers.TryGetValue(provider ?? "", out provider))
            {
                return Fail(404, "Not Found");
            }
            return WithUser(c, account =>
            {
                var providerUser = c.Read<IDCooperationRequest>()?.Token;
                if (string.IsNullOrEmpty(providerUser))
                {
                    return Fail(400, "トークンがありません。");
                }
                var owner = _store.ByLink(provider, providerUser);
                if (owner != null && owner != account)
                {
                    return Fail(500, "UnavailableID");
                }
                account.Links[provider] = providerUser;
                if (account.LoginProvider == "Guest")
                {
                    account.LoginProvider = provider;
                }
                return Ok(Info<CooperationInfo>(account, c.Header("AccessToken"), c));
            });
        }

        private Reply Unlink(Call c)
        {
            return WithUser(c, account =>
            {
                var name = c.Read<IDCooperationRequest>()?.ProviderName;
                return Ok(name != null && Providers.TryGetValue(name, out var provider) && account.Links.Remove(provider));
            });
        }

        // ---- badges and pushes ----

        /// <summary>The badge total: the unread counts the app reports plus the unread city news.</summary>
        private Reply Badge(Call c)
        {
            return WithUser(c, account =>
            {
                account.Badges = c.Read<List<BadgeTotalRequest>>() ?? new List<BadgeTotalRequest>();
                return Ok(new BadgeDto { BadgeNumber = BadgeTotal(account), UserID = account.UserID });
            });
        }

        /// <summary>What the hub's per-user badge variable holds (admin/badge shows it for the device's badge-only push).</summary>
        private int BadgeTotal(Account account) => account.Badges.Sum(x => Math.Max(0, x.BadgeNumber)) + NewsCount(account);

        /// <summary>City news not yet read: the local government's notifications whose ItemId no read receipt names.</summary>
        private Reply CityNews(Call c)
        {
            var session = _store.Session(c.Cookie("session_id"), c.Header("AccessToken"));
            if (session == null)
            {
                return Fail(401, AuthFailed);
            }
            var account = _store.Account(session.UserID);
            return Ok(account == null ? 0 : NewsCount(account));
        }

        private int NewsCount(Account account)
        {
            var lg = _seed.LG(account.Profile?.LGCode);
            return lg == null ? 0 : lg.Notifications.Count(n => account.PushReads.All(r => r.PushDeliveryID != n.ItemId));
        }

        private Reply PushRead(Call c)
        {
            return WithUser(c, account =>
            {
                foreach (var id in c.Read<CollectRemotePushInfoRequest>()?.PushDeliveryIDs ?? new List<string>())
                {
                    if (!string.IsNullOrEmpty(id) && account.PushReads.All(x => x.PushDeliveryID != id))
                    {
                        account.PushReads.Add(new PushRead { PushDeliveryID = id, ReadAt = DateTime.Now });
                    }
                }
                return Ok("OK");
            });
        }

        // ---- DX (QR codes scanned on the DX pages) ----

        /// <summary>Join: the scanned code is kept on the user's child it names; an unknown child or an empty code -> 400.</summary>
        private Reply DecodeQRCode(Call c)
        {
            return WithUser(c, account =>
            {
                var request = c.Read<QRCodeDecodeAPIRequest>();
                var child = account.Children.FirstOrDefault(x => x.ChildId == request?.ChildID);
                if (child == null || string.IsNullOrEmpty(request.EncodedQRCode))
                {
                    return Fail(400, "参加登録できませんでした。");
                }
                child.DXCode = request.EncodedQRCode;
                return Ok("OK");
            });
        }

        /// <summary>Submission: the scanned code must name a medical institution of the given local government, else 404.</summary>
        private Reply MedicalInstitutions(Call c)
        {
            return WithUser(c, account =>
            {
                var lg = _seed.LG(c.Query("lgCode"));
                if (lg == null || !lg.MedicalInstitutions.Contains(c.Query("code")))
                {
                    return Fail(404, "医療機関が見つかりません。");
                }
                return Ok(c.Query("code"));
            });
        }

        // ---- admin (tests and the device script) ----

        /// <summary>What the vaccine-schedule web pages record: ?child=ID|name&amp;vaccine=V&amp;phase=&amp;step=&amp;scheduled=yyyy-MM-dd&amp;completed=yyyy-MM-dd.</summary>
        private Reply PlanVaccination(Call c)
        {
            var children = _store.State.Accounts.SelectMany(a => a.Children).Where(x => x.ChildId == c.Query("child") || x.Name == c.Query("child")).ToList();
            foreach (var child in children)
            {
                var dose = new Vaccination { VaccineID = c.Query("vaccine"), Phase = byte.Parse(c.Query("phase") ?? "1"), Step = byte.Parse(c.Query("step") ?? "1") };
                child.Vaccinations.RemoveAll(d => d.VaccineID == dose.VaccineID && d.Phase == dose.Phase && d.Step == dose.Step);
                dose.ScheduledDate = c.Query("scheduled") == null ? (DateTime?)null : DateTime.Parse(c.Query("scheduled"));
                dose.CompletionDate = c.Query("completed") == null ? (DateTime?)null : DateTime.Parse(c.Query("completed"));
                child.Vaccinations.Add(dose);
            }
            return new Reply { Code = 200, Body = new { Count = children.Count } };
        }

        /// <summary>Applies the change to the tokens named by ?token= or ?user= (neither: all tokens).</summary>
        private Reply Admin(Call c, Action<Token> change)
        {
            var tokens = _store.Tokens(c.Query("token"), c.Query("user"));
            tokens.ForEach(change);
            return new Reply { Code = 200, Body = new { Count = tokens.Count } };
        }
    }
}
