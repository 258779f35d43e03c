namespace GarviDor.Core.Enums
{
    /// <summary>
    /// 予防接種状態status
    /// </summary>
    public enum VaccineStatus
    {
        /// <summary>
        /// おすすめ
        /// </summary>
        Suitable,

        /// <summary>
        /// 接種スケジュール
        /// </summary>
        Program,

        /// <summary>
        /// 予防接種完了
        /// </summary>
        Complete,
    }
}
