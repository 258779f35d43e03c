namespace GarviDor.Core.Enums
{
    /// <summary>
    /// Target gender starts at 1, so 0 is not a valid value.
    /// </summary>
    public enum TargetGender
    {
        /// <summary>
        /// 女
        /// </summary>
        Female = 1,
        /// <summary>
        /// 両方
        /// </summary>
        Both,
    }
}
