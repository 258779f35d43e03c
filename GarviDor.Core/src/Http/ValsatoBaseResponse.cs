namespace GarviDor.Core.Http
{
    /// <summary>
    /// Replies of this shape use result codes instead of Status.
    /// </summary>
    public class ValsatoBaseResponse
    {
        /// <summary>
        /// Two-character codes, compared as strings.
        /// </summary>
        public static readonly string AuthSucceed = "00";

        public static readonly string OtherError = "10";
        /// <summary>
        /// Gets or sets result
        /// </summary>
        public string result { get; set; }
    }
}
