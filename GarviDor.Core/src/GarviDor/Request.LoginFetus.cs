/*
 * Request and response shapes for registering an unborn child. The request holds a name, the
 * expected birth date as separate year, month and day strings, a sex code, the mother's weight and
 * height as text, and an optional icon colour.
 */
using GarviDor.Core.Http;

namespace GarviDor
{
    public class LoginFetusRequest
    {
        // はらこさん氏名
        public string Name { get; set; }

        //出産予定日
        public string BirthYear { get; set; }
        public string BirthMonth { get; set; }
        public string BirthDay { get; set; }

        // 性別
        public int Sex { get; set; }

        // ママの体重
        public string MomWeight { get; set; }

        // ママの身長
        public string MomHeight { get; set; }

        // アイコンの色
        public int? ImgColor { get; set; }
    }

    public class LoginFetusResponse : BaseResponse
    {
        public string Data { get; set; }
    }
}
