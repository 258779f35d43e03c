using System;

namespace GarviDor.Core.ViewModels
{
    /// <summary>
    /// Navigation parameters of the genre select and profile confirm screens; the names are their
    /// Init parameter names.
    /// </summary>
    public class LoginProfileConfirmViewModelParam
    {
        public string token { get; set; }
        public string tokenSecret { get; set; }
        public int loginType { get; set; }
        public string name { get; set; }
        public string zipCode { get; set; }
        public int gender { get; set; }
        public DateTime birthDayTime { get; set; }
        public string address { get; set; }
        public string mailAddress { get; set; }
        public string lgCode { get; set; }
        public string accessTokenForWEB { get; set; }
        public string sessionIDForWEB { get; set; }
    }
}
