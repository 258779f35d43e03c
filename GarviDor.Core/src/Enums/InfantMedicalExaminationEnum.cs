namespace GarviDor.Core.Enums
{
    /// <summary>
    /// 乳幼児健診種別
    /// </summary>
    public enum InfantMedicalExaminationEnum
    {
        /// <summary>
        /// 1ヶ月
        /// </summary>
        OneMonth = 0,

        /// <summary>
        /// 3ヶ月
        /// </summary>
        ThreeMonths = 1,

        /// <summary>
        /// 6ヶ月
        /// </summary>
        SixMonths = 2,

        /// <summary>
        /// 9ヶ月
        /// </summary>
        NineMonths = 3,

        /// <summary>
        /// 12ヶ月
        /// </summary>
        TwelveMonths = 4,

        /// <summary>
        /// １歳半
        /// </summary>
        OneYearAndAHalf = 5,

        /// <summary>
        /// ２歳
        /// </summary>
        TwoYears = 6,

        /// <summary>
        /// ３歳
        /// </summary>
        ThreeYears = 7
    }    
}
