/*
 * Bundles a URL with flags for where the request came from and an optional child ID.
 */
namespace GarviDor.Core.Models.Params
{
    public class UrlRequest
    {
        public string Url { get; set; }

        public bool FromTab { get; set; }

        public string ChildId { get; set; }

        public bool FromCalendarDetail { get; set; }

        /// <summary>
        /// Only the URL is required; ChildId defaults to an empty string, not null.
        /// </summary>
        public UrlRequest(string url, bool fromTab = false, string childId = "", bool fromCalendarDetail = false)
        {
            Url = url;
            FromTab = fromTab;
            ChildId = childId;
            FromCalendarDetail = fromCalendarDetail;
        }
    }
}
