using System.ComponentModel.DataAnnotations;

namespace GarviDor.Core.Enums
{
    /// <summary>
    /// Schedule categories with explicit values 0 to 6 and then 8, so 7 is unused. Event stays
    /// separate from the other categories because of where it is used. The Display names give the
    /// visible labels, and the two infant checkup kinds are told apart as CMS and general.
    /// </summary>
    public enum ScheduleCategoryEnum
    {
        //使用される場面を意識してEventを他のカテゴリから分けている

        /// <summary>
        /// 予防接種
        /// </summary>
        [Display(Name = "予防接種")]
        Vaccine = 0,

        /// <summary>
        /// 行事
        /// </summary>
        [Display(Name = "行事")]
        Event = 1,

        /// <summary>
        /// 乳児健診（赤ちゃんの教室）
        /// </summary>
        [Display(Name = "乳幼児健診(CMS)")]
        CMSInfantMedicalExamination = 2,

        /// <summary>
        /// 乳児健診
        /// </summary>
        [Display(Name = "乳幼児健診(一般)")]
        NormalInfantMedicalExamination = 3,

        /// <summary>
        /// 妊娠健診
        /// </summary>
        [Display(Name = "妊婦健診")]
        MaternityHealthExamination = 4,

        /// <summary>
        /// メモ
        /// </summary>
        [Display(Name = "メモ")]
        Memo = 5,

        /// <summary>
        /// マイプラン
        /// </summary>
        [Display(Name = "マイプラン情報")]
        MyPlan = 6,

        /// <summary>
        /// その他
        /// </summary>
        [Display(Name = "その他")]
        Other = 8,

    }
}
