namespace GarviDor.Core.Http
{
    using Core.Models.Parameter;

    /// <summary>
    /// Reply carrying the refreshed token details.
    /// </summary>
    public class RefreshTokenResponse : BaseResponse
    {
        /// <summary>
        /// Gets or sets Login
        /// </summary>
        public RefreshTokenDto Data { get; set; }
    }
}
