/*
 * Tags each row kind in a daily schedule list; SectionTitle sits at -1, below the headers, items,
 * button and divider numbered 0 to 10.
 */
namespace GarviDor.Core.Enums
{
    public enum DailyScheduleTypeEnum
    {
        SectionTitle = -1,

        VaccineHeader = 0,

        EventHeader = 1,

        Button = 2,

        VaccineItem = 3,

        EventItem = 4,

        DividerRow = 5,

        InfantMedicalExamHeader = 6,

        InfantMedicalExamItem = 7,

        ChildNameItem = 8,

        MaternityHealthExamItem = 9,

        /// <summary>
        /// メモアイテム
        /// </summary>
        MemoItem = 10
    }
}
