/*
 * Request and response shapes for registering a child. The birth date travels as separate year,
 * month and day strings rather than a DateTime. Sex, blood type and Rh are integer codes.
 */
using System;
using GarviDor.Core.Utils;
using GarviDor.Core.Http;

namespace GarviDor
{
    public class LoginChildRequest
    {
        /// <summary>
        ///     お子さま氏名
        /// </summary>
        public string Name { get; set; }

        //生年月日
        public string BirthYear { get; set; }
        public string BirthMonth { get; set; }
        public string BirthDay { get; set; }

        /// <summary>
        ///     性別
        /// </summary>
        public int Sex { get; set; }

        /// <summary>
        ///     ABO Type
        /// </summary>
        public int BloodType { get; set; }

        /// <summary>
        ///     RH Type
        /// </summary>
        public int Rh { get; set; }

        /// <summary>
        /// Nullable, so the icon and its colour can be left unset.
        /// </summary>
        public int? Icon { get; set; }
        public int? ImgColor { get; set; }
    }

    public class LoginChildResponse : BaseResponse
    {
        public string Data { get; set; }
    }
}
