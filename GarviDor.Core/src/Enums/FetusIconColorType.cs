/*
 * Five icon choices, each with a Japanese display name and four six-digit hex strings. The hex
 * strings sit in Display attribute slots (Description, GroupName, Prompt, ShortName) used as plain
 * data fields. The numeric values do not follow the name suffixes: ImgColor_2 is 3 and ImgColor_3
 * is 2. So casting the int 2 gives ImgColor_3, and a saved integer maps by value, not by name.
 */
using System.ComponentModel.DataAnnotations;

namespace GarviDor.Core.Enums
{
    public enum FetusIconColorType
    {
        [Display(
            Name = "ピンク",
            Description = "EA75AA",
            GroupName = "F8E5EE",
            Prompt = "FAE1EB",
            ShortName = "C7006E")]
        ImgColor_0 = 0,
        [Display(
            Name = "オレンジ",
            Description = "F5A200",
            GroupName = "FFFAF2",
            Prompt = "F6ECDC",
            ShortName = "DB9100")]
        ImgColor_1 = 1,
        [Display(
            Name = "あか",
            Description = "E60201",
            GroupName = "FFF4F4",
            Prompt = "FFDEDE",
            ShortName = "C60100")]
        ImgColor_2 = 3,
        [Display(
            Name = "みどり",
            Description = "1B9B63",
            GroupName = "EDFAF4",
            Prompt = "CBF0DF",
            ShortName = "0F804D")]
        ImgColor_3 = 2, 
        [Display(
            Name = "あお",
            Description = "1797E0",
            GroupName = "F5FCFF",
            Prompt = "DEF6FF",
            ShortName = "026FAD")]
        ImgColor_4 = 4
    }
}
