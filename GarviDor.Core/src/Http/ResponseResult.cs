namespace GarviDor.Core.Http
{
    using System.Net;

    /// <summary>
    /// Transport result around a deserialized reply. When IsThrowsWebException is set,
    /// ExceptionStatus tells why, and ResponseValue may be default.
    /// </summary>
    public class ResponseResult<T>
    {
        /// <summary>
        /// Gets or sets StatusCode
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }

        /// <summary>
        /// Gets or sets Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets ExceptionStatus
        /// </summary>
        public WebExceptionStatus ExceptionStatus { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsThrowsWebException
        /// </summary>
        public bool IsThrowsWebException { get; set; }

        /// <summary>
        /// Gets or sets ResponseValue
        /// </summary>
        public T ResponseValue { get; set; }

        /// <summary>
        /// Gets or sets Cookies
        /// </summary>
        public CookieCollection Cookies { get; set; }
    }
}
