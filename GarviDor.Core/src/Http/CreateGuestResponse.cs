/*
 * A guest-creation response carrying a string payload, an access token and a session ID.
 */
namespace GarviDor.Core.Http
{
    public class CreateGuestResponse : BaseResponse
    {
        public string Data { get; set; }

        public string AccessToken { get; set; }

        public string SessionID { get; set; }
    }
}
