using System.ComponentModel.DataAnnotations;

namespace GarviDor.Core.Enums
{
    /// <summary>
    /// Menu schedule views with fixed values 0 to 3.
    /// </summary>
    public enum MenuScheduleTypeEnum
    {
        /// <summary>
        /// あなたに似合う予防接種
        /// </summary>
        Suitable = 0,

        /// <summary>
        /// 予防接種スケジュール
        /// </summary>
        Program = 1,

        /// <summary>
        /// 行事・カレンダーchecked
        /// </summary>
        Event = 2,

        /// <summary>
        /// 乳児健診
        /// </summary>
        CMSInfantMedicalExamination = 3,
    }
}
