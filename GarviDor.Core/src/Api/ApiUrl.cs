/*
 * Holds the relative page paths the home web view compares against. Only the calendar path is
 * written out here; every other constant repeats a WebViewUrl constant, so both classes always
 * name the same path.
 */
using GarviDor.Core.ViewModels;

namespace GarviDor.Core.Api
{
    /// <summary>
    /// Paths of the web pages the home web view tells apart, relative to
    /// ValsatoDefine.ApplicationBaseURL (CommonUtil.builder makes them absolute).
    /// </summary>
    public static class ApiUrl
    {
        /// <summary>
        /// This path has no leading slash, because CommonUtil.builder joins it to
        /// ValsatoDefine.ApplicationBaseURL by plain concatenation.
        /// </summary>
        public const string ApiCalenderUrl = "Calendar/Index";
        /// <summary>
        /// Since these aliases are const, the WebViewUrl members they name must be constants too,
        /// and a change there carries over here at compile time.
        /// </summary>
        public const string ApiFetusUrl = WebViewUrl.WebFetusIndexUrl;
        public const string ApiBirthRegesiterlUrl = WebViewUrl.WebbirthregisterUrl;
        public const string ApiRecommendFetusUrl = WebViewUrl.WebSidereaderFetusUrl;
        public const string ApiMaternitygraphUrl = WebViewUrl.WebMaternitygraphUrl;
        public const string ApiFetusgraphUrl = WebViewUrl.WebFetusgraphUrl;
        public const string ApiFetusMhUrl = WebViewUrl.WebmhlistUrl;
        public const string ApiFetusMhDentallUrl = WebViewUrl.WebDentallistUrl;
        public const string ApiInfantUrl = WebViewUrl.WebInfantIndexUrl;
        public const string ApibirthViewUrl = WebViewUrl.WebBirthIndexUrl;
        public const string ApiRecommendChildUrl = WebViewUrl.WebSidereaderChildUrl;
        public const string ApiInfantGraphUrl = WebViewUrl.WebInfantgraphInputUrl;
        public const string ApiInfantMhUrl = WebViewUrl.WebihlistUrl;
        public const string ApiVacrecordUrl = WebViewUrl.VaccineRecordUrl;
        public const string ApiVacrecordListUrl = WebViewUrl.VaccineManageUrl;
    }
}
