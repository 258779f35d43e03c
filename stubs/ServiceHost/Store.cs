// Stand-in for the backend's database: accounts, sessions, tokens and what users registered, kept in <data dir>/state.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace ServiceHost
{
    public class Account
    {
        public string UserID { get; set; }
        public string GuestKey { get; set; }
        /// <summary>Display name of the provider last used to sign in ("Guest" for a guest account).</summary>
        public string LoginProvider { get; set; }
        /// <summary>Linked sign-in ids: provider display name -> the provider's user token.</summary>
        public Dictionary<string, string> Links { get; set; } = new Dictionary<string, string>();
        public Profile Profile { get; set; }
        public List<ChildRecord> Children { get; set; } = new List<ChildRecord>();
        public int[] Genres { get; set; } = new int[0];
        public List<CalendarMemo> Memos { get; set; } = new List<CalendarMemo>();
        public MyPublicHealthNurseModel Nurse { get; set; }
        public List<PushRead> PushReads { get; set; } = new List<PushRead>();
        public List<BadgeTotalRequest> Badges { get; set; } = new List<BadgeTotalRequest>();
        public bool CloseNoticeShown { get; set; }
    }

    public class Profile
    {
        public string Name { get; set; }
        public string ZipCode { get; set; }
        public string Address { get; set; }
        public string LGCode { get; set; }
        public int Sex { get; set; }
        public DateTime? Birthday { get; set; }
        public string MailAddress { get; set; }
    }

    public class ChildRecord
    {
        public string ChildId { get; set; }
        /// <summary>0 expected baby (fetus), 1 born child.</summary>
        public int ChildType { get; set; }
        public string Name { get; set; }
        public int Sex { get; set; }
        public DateTime Date { get; set; }
        public int BloodType { get; set; }
        public int Rh { get; set; }
        public int? Icon { get; set; }
        public int? ImgColor { get; set; }
        public string MomWeight { get; set; }
        public string MomHeight { get; set; }
        /// <summary>The DX join code scanned for this child (api/AppDX/DecodeQRCode).</summary>
        public string DXCode { get; set; }
        /// <summary>Doses planned or given, as entered on the vaccine-schedule web pages (here: POST /admin/vaccination).</summary>
        public List<Vaccination> Vaccinations { get; set; } = new List<Vaccination>();
    }

    public class Vaccination
    {
        public string VaccineID { get; set; }
        public byte Phase { get; set; }
        public byte Step { get; set; }
        public DateTime? ScheduledDate { get; set; }
        public DateTime? CompletionDate { get; set; }
    }

    public class PushRead
    {
        public string PushDeliveryID { get; set; }
        public DateTime ReadAt { get; set; }
    }

    /// <summary>A web session (session_id cookie + AccessToken cookie for the web). Bound to an account, or to a
    /// provider identity the server has not seen yet (pending until a profile is registered).</summary>
    public class Session
    {
        public string SessionID { get; set; }
        public string WebToken { get; set; }
        public string UserID { get; set; }
        public string PendingProvider { get; set; }
        public string PendingProviderUser { get; set; }
    }

    public class Token
    {
        public string Value { get; set; }
        public string UserID { get; set; }
        public DateTime ExpiresUtc { get; set; }
        public bool Revoked { get; set; }
        public bool Expired => DateTime.UtcNow >= ExpiresUtc;
    }

    public class State
    {
        public List<Account> Accounts { get; set; } = new List<Account>();
        public List<Session> Sessions { get; set; } = new List<Session>();
        public List<Token> Tokens { get; set; } = new List<Token>();
    }

    public class Store
    {
        private readonly string _path;
        private readonly TimeSpan _tokenLifetime;
        public State State { get; private set; }

        public Store(string dataDir, TimeSpan tokenLifetime)
        {
            Directory.CreateDirectory(dataDir);
            _path = Path.Combine(dataDir, "state.json");
            _tokenLifetime = tokenLifetime;
            State = File.Exists(_path) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(_path)) : new State();
        }

        public void Save()
        {
            File.WriteAllText(_path, JsonConvert.SerializeObject(State, Formatting.Indented));
        }

        public static string NewKey()
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
        }

        public Account NewAccount(string loginProvider)
        {
            var account = new Account { UserID = Guid.NewGuid().ToString(), LoginProvider = loginProvider };
            State.Accounts.Add(account);
            return account;
        }

        public Account Account(string userID)
        {
            return userID == null ? null : State.Accounts.FirstOrDefault(x => x.UserID == userID);
        }

        public Account ByLink(string provider, string providerUser)
        {
            return State.Accounts.FirstOrDefault(x => x.Links.TryGetValue(provider, out var user) && user == providerUser);
        }

        public Account ByGuestKey(string guestKey)
        {
            return string.IsNullOrEmpty(guestKey) ? null : State.Accounts.FirstOrDefault(x => x.GuestKey == guestKey);
        }

        public Session NewSession(string userID, string pendingProvider = null, string pendingProviderUser = null)
        {
            var session = new Session { SessionID = NewKey(), WebToken = NewKey(), UserID = userID, PendingProvider = pendingProvider, PendingProviderUser = pendingProviderUser };
            State.Sessions.Add(session);
            return session;
        }

        /// <summary>Finds a session by its id, else by its web token.</summary>
        public Session Session(string sessionID, string webToken)
        {
            return (string.IsNullOrEmpty(sessionID) ? null : State.Sessions.FirstOrDefault(x => x.SessionID == sessionID))
                ?? (string.IsNullOrEmpty(webToken) ? null : State.Sessions.FirstOrDefault(x => x.WebToken == webToken));
        }

        public Token Issue(string userID)
        {
            var token = new Token { Value = NewKey(), UserID = userID, ExpiresUtc = DateTime.UtcNow + _tokenLifetime };
            State.Tokens.Add(token);
            return token;
        }

        public Token Token(string value)
        {
            return string.IsNullOrEmpty(value) ? null : State.Tokens.FirstOrDefault(x => x.Value == value);
        }

        /// <summary>Tokens picked by value or by user; neither picks all.</summary>
        public List<Token> Tokens(string value, string userID)
        {
            return State.Tokens.Where(x => (value == null || x.Value == value) && (userID == null || x.UserID == userID)).ToList();
        }
    }
}
