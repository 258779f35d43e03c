namespace GarviDor.Core.Http
{
    /// <summary>
    /// Common envelope of server replies. ErrorCode is compared with these HTTP status strings.
    /// </summary>
    public class BaseResponse
    {
        /// <summary>
        /// Codes are kept as strings because ErrorCode arrives as text.
        /// </summary>
        public static readonly string NotFound = "404";
        
        public static readonly string Unauthorized = "401";
        
        public static readonly string BadRequest = "400";
        
        public static readonly string Forbidden = "403";

        /// <summary>
        /// Gets or sets a value indicating whether Status is ok
        /// </summary>
        public bool Status { get; set; }

        /// <summary>
        /// Gets or sets Message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets ErrorCode
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// Gets or sets RedirectUrl
        /// </summary>
        public string RedirectUrl { get; set; }

        /// <summary>
        /// Gets or sets SeqNo
        /// </summary>
        public string SeqNo { get; set; }
    }
}
