using GarviDor;

namespace GarviDor.Core.ViewModels
{
    /// <summary>
    /// A child entered during sign-up, kept until it is sent as a LoginChildRequest.
    /// </summary>
    public class ChildRegisterTemplateData
    {
        public string Name { get; set; }
        public int Sex { get; set; }
        public string BirthYear { get; set; }
        public string BirthMonth { get; set; }
        public string BirthDay { get; set; }
        public int Icon { get; set; }
        public int ImgColor { get; set; }
    }

    /// <summary>
    /// The expected baby entered during sign-up, kept until it is sent; the fields are the request's.
    /// </summary>
    public class BabyRegisterTemplateData : LoginFetusRequest
    {
    }
}
