/*
 * Request carrying the chosen delivery genre codes as an integer array, and a response that adds a
 * single string Data to BaseResponse.
 */
using GarviDor.Core.Http;

namespace GarviDor.Core
{
    public class LoginUserDeliveryGenreRequest
    {
        //お届けジャンル
        public int[] UserDeliveryGenre { get; set; }
    }

    public class LoginUserDeliveryGenreResponse : BaseResponse
    {
        public string Data { get; set; }
    }
}
