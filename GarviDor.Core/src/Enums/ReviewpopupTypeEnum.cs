using System.ComponentModel.DataAnnotations;

namespace GarviDor.Core.Enums
{
    /// <summary>
    /// レビューポップアップ種別
    /// </summary>
    public enum ReviewpopupTypeEnum
    {
        /// <summary>
        /// 予防接種
        /// </summary>
        Vaccination = 0,

        /// <summary>
        /// 母子手帳
        /// </summary>
        Maternitygraph = 1,

        /// <summary>
        /// 日記
        /// </summary>
        Diary = 2,

        /// <summary>
        /// メモリアル
        /// </summary>
        Anniversary = 3
    }
}
