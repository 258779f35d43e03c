namespace GarviDor.Core.Http
{
    /// <summary>
    /// Social login request. TokenSecret is set only for OAuth1 logins.
    /// </summary>
    public class LoginRequest
    {
        /// <summary>
        /// Gets or sets Token
        /// </summary>
        public string Token { get; set; }

        /// <summary>
        /// Gets or sets TokenSecret
        /// </summary>
        public string TokenSecret { get; set; }

        /// <summary>
        /// Gets or sets AppName
        /// </summary>
        public string AppName { get; set; }
    }
}
