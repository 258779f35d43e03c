using System.ComponentModel.DataAnnotations;

namespace GarviDor.Core.Enums
{
    /// <summary>
    /// 血液情報
    /// </summary>
    public enum BloodType
    {
        /// <summary>
        /// ブランク
        /// </summary>
        [Display(Name = "  ")]
        kara = 0,
        /// <summary>
        /// A
        /// </summary>
        [Display(Name = "A")]
        A = 1,
        /// <summary>
        /// B
        /// </summary>
        [Display(Name = "B")]
        B = 2,
        /// <summary>
        /// O
        /// </summary>
        [Display(Name = "O")]
        O = 3,
        /// <summary>
        /// AB
        /// </summary>
        [Display(Name = "AB")]
        AB = 4,
        /// <summary>
        /// 不明
        /// </summary>
        [Display(Name = "不明")]
        UnKnown = 9
    }
}
