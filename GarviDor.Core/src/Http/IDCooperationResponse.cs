/*
 * Shapes for linking an account with an external ID provider. The request sends a provider token
 * and the provider's name. CooperationInfo returns the access token, the login provider, user and
 * area data, image URLs for title, logo and splash, and several feature flags. Two further
 * responses cover removing a link, which returns a boolean result, and listing the current links
 * as strings.
 */
using System.Collections.Generic;

namespace GarviDor.Core.Http
{
    public class IDCooperationRequest
    {
        public string Token { get; set; }

        public string ProviderName { get; set; }
    }


    public class IDCooperationResponse : BaseResponse
    {
        public CooperationInfo Data { get; set; }
    }

    public class CooperationInfo
    {
        public string AccessToken { get; set; }

        public string LoginProvider { get; set; }

        public bool WithinScheduler { get; set; }

        public string UserID { get; set; }
        
        public string LGCode { get; set; }

        public string CityName { get; set; }
        
        public string ZipCode { get; set; }

        public string LGAppTitle { get; set; }
        
        public bool IsDefaultTitle { get; set; }

        public string TitleImgUrl { get; set; }

        public bool IsShowByPriverel { get; set; }

        public string LogoImgUrl { get; set; }

        public string SplashImgUrl { get; set; }

        public bool IsMyMeByoRegistered { get; set; }

        public string RedirectionUrl { get; set; }

        /// <summary>
        /// A list of redirect entries, kept alongside the single RedirectionUrl string above.
        /// </summary>
        public List<RedirectUrlInfo> RedirectionUrlList { get; set; }

        public bool IsVaccineLocalPushEnabled { get; set; }

        public bool HasJiimoServicePermission { get; set; }
    }

    /// <summary>
    /// Data is the boolean outcome of the delete call.
    /// </summary>
    public class IDCooperationDeleteResponse : BaseResponse
    {
        public bool Data { get; set; }
    }   

    public class GetIDCooperationListResponse : BaseResponse
    {
        public List<string> Data { get; set; }
    }
}
