using System.ComponentModel.DataAnnotations;

namespace GarviDor.Core.Enums
{
    /// <summary>
    /// Description holds an image name, so values start at 1 and map to ico_01 through ico_05.
    /// </summary>
    public enum ChildIconImageType
    {
        /// <summary>
        /// 子供1マーク
        /// </summary>
        [Display(Description = "ico_01")]
        Icon_1 = 1,
        /// <summary>
        /// 子供2マーク
        /// </summary>
        [Display(Description = "ico_02")]
        Icon_2 = 2,
        /// <summary>
        /// 子供3マーク
        /// </summary>
        [Display(Description = "ico_03")]
        Icon_3 = 3,
        /// <summary>
        /// 子供4マーク
        /// </summary>
        [Display(Description = "ico_04")]
        Icon_4 = 4,
        /// <summary>
        /// 子供5マーク
        /// </summary>
        [Display(Description = "ico_05")]
        Icon_5 = 5

    }
}
