/*
 * Gender values with display names; Female is implicitly 1, and UnSelected (-1) has no Display
 * attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace GarviDor.Core.Enums
{
    public enum Gender
    {
        [Display(Name = "男")]
        Male = 0,
        [Display(Name = "女")]
        Female,
        [Display(Name="設定しない", Description = "不明")]
        NotSure = 9,
        UnSelected = -1,
    }
}
