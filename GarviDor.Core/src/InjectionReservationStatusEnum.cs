using GarviDor.Core.Views;
using System.ComponentModel.DataAnnotations;
using SQLite;
using Newtonsoft.Json;
using GarviDor.Core.Utils;

namespace GarviDor.Core
{
    /// <summary>
    /// 接種予定(ガイド) + ユーザー入力(記録取込時)
    /// </summary>
    public enum InjectionReservationStatusEnum
    {
        /// <summary>
        /// じーもから登録
        /// </summary>
        [Display(Description = "登録")]
        ReservedFromJiimo = 4,

        /// <summary>
        /// じーもから変更
        /// </summary>
        [Display(Description = "変更")]
        UpdatedFromJiimo = 5,

        /// <summary>
        /// じーもからキャンセル
        /// </summary>
        [Display(Description = "キャンセル")]
        CancelledFromJiimo = 6,

        /// <summary>
        /// 日のみ、理論上ありえるデータ
        /// </summary>
        CompeletedWithAnOpportunity = 7
    }


}
