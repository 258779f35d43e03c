namespace GarviDor.Core.Enums
{
    /// <summary>
    /// Push types with explicit values; 3 and 5 are unused, so do not renumber members by position.
    /// </summary>
    public enum PushType
    {
        /// <summary>
        /// PUSH ベース
        /// </summary>
        Default = 0,

        /// <summary>
        /// ニュース機能
        /// </summary>
        News = 1,

        /// <summary>
        /// アンケート機能
        /// </summary>
        Questionnaire = 2,

        /// <summary>
        /// 予定
        /// </summary>
        Plan = 4,

        /// <summary>
        /// イベント
        /// </summary>
        Event = 6,

        /// <summary>
        /// 乳幼児健診
        /// </summary>
        InfantMedicalExamination = 7,
    }
}
