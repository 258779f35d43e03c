namespace GarviDor.Core.Enums
{
    /// <summary>
    /// 妊婦健診済・予約statue
    /// </summary>
    public enum MHStatusEnum
    {
        /// <summary>
        /// 予約dada
        /// </summary>
        Schedule = 0,

        /// <summary>
        /// 完了data
        /// </summary>
        Checked,

      
    }
}
