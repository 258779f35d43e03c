namespace GarviDor.Core.Enums
{
    /// <summary>
    /// Boy is 0 and Girl is 1, but Both is pinned to 8.
    /// </summary>
    public enum VaccineGenderType
    {
        /// <summary>
        /// 男の子用
        /// </summary>
        Boy = 0,

        /// <summary>
        /// 女の子用
        /// </summary>
        Girl,

        /// <summary>
        /// 女の子、そして男の子用
        /// </summary>
        Both = 8
    }
}
