/*
 * The guest-login response. Its Data holds the session details: access token, user ID, LGCode,
 * city, zip code, app title and a redirection URL. It also holds boolean flags for the scheduler,
 * registration, default title and vaccine local push.
 */
namespace GarviDor.Core.Http
{
    public class GuestLoginResponse : BaseResponse
    {
        public GuestLoginData Data { get; set; }
    }

    public class GuestLoginData
    {
        public string AccessToken { get; set; }

        public bool WithinScheduler { get; set; }

        public string UserID { get; set; }

        public string LGCode { get; set; }

        public string CityName { get; set; }

        public string LGAppTitle { get; set; }

        public string ZipCode { get; set; }

        public bool IsMyMeByoRegistered { get; set; }

        public bool IsDefaultTitle { get; set; }

        public string RedirectionUrl { get; set; }

        public bool IsVaccineLocalPushEnabled { get; set; }
    }
}
