namespace GarviDor.Core.Http
{
    using Core.Models.Parameter;

    /// <summary>
    /// Login reply. Data holds the login details when Status is true.
    /// </summary>
    public class LoginResponse : BaseResponse
    {
        /// <summary>
        /// Gets or sets Login
        /// </summary>
        public LoginDto Data { get; set; }
    }
}
