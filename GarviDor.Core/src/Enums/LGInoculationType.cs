namespace GarviDor.Core.Enums
{
    /// <summary>
    /// 定期種別
    /// </summary>
    public enum LGInoculationType
    {
        /// <summary>
        /// 通常
        /// </summary>
        Regular = 1,

        /// <summary>
        /// Option
        /// </summary>
        Option,

        /// <summary>
        /// 対象外
        /// </summary>
        Nothing = 9,

    }
}
