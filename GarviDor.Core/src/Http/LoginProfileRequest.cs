/*
 * The profile form posted at login. It carries name, zip code, address, sex as an integer code,
 * the birth date as three separate strings, an optional mail address, a registration-mode flag and
 * the chosen delivery genre IDs.
 */
namespace GarviDor.Core.Http
{
    public class LoginProfileRequest
    {
        public string Name { get; set; } // お名前

        public string ZipCode { get; set; } // 郵便番号

        public string Address { get; set; } // お住まい

        public int Sex { get; set; } // 性別

        public string BirthYear { get; set; } // 誕生年

        public string BirthMonth { get; set; } // 誕生月

        public string BirthDay { get; set; } // 誕生日

        public string MailAddress { get; set; } // メールアドレス（任意）

        public bool IsOriginalIdRegister { get; set; } // JiimoIDを使って登録しているかどうか

        public int[] UserDeliveryGenre { get; set; } // 配信可能なジャンル
    }
}
