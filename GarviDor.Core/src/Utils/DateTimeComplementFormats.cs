using System.ComponentModel.DataAnnotations;

namespace GarviDor.Core.Utils
{ 
    /// <summary>
    /// 日付補完表現
    /// </summary>
    public enum DateTimeComplementFormats
    {
        /// <summary>
        /// yyyyMMdd
        /// </summary>
        yyyyMMdd,

        /// <summary>
        /// yyyyMMddHHmmss
        /// </summary>
        yyyyMMddHHmmss
    }
}
