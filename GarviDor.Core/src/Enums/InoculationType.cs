namespace GarviDor.Core.Enums
{
    /// <summary>
    /// Regular is 0, Option is 1 and None is pinned to 9, matching the codes in the comments.
    /// </summary>
    public enum InoculationType
    {
        /// <summary>
        /// 0:定期
        /// </summary>
        Regular,

        /// <summary>
        /// 1:任意
        /// </summary>
        Option,

        /// <summary>
        /// 9:対象外
        /// </summary>
        None = 9,
    }
}
