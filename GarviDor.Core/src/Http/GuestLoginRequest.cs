/*
 * The request body for guest login, carrying a single token string.
 */
using Newtonsoft.Json;

namespace GarviDor.Core.Http
{
    public class GuestLoginRequest
    {
        public string Token { get; set; }
    }
}
