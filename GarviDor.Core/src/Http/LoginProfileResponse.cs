/*
 * The response to a profile submission. It returns the app access token, a separate web access
 * token, the session ID, user ID, LGCode, app title and a scheduler flag.
 */
namespace GarviDor.Core.Http
{
    public class LoginProfileResponse : BaseResponse
    {
        public LoginProfileResponseData Data { get; set; }

    }

    public class LoginProfileResponseData
    {
        public string AccessToken { get; set; }

        public bool WithinScheduler { get; set; }

        public string UserID { get; set; }

        public string LGCode { get; set; }

        public string LGAppTitle { get; set; }

        public string SessionID { get; set; }

        public string AccessTokenForWEB { get; set; }
    }
}
