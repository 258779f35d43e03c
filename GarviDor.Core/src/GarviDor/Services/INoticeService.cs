using GarviDor.Core.Enums;
using GarviDor.Core.Models.Entity;

namespace GarviDor.Services
{
    /// <summary>
    /// お知らせService用Interface
    /// </summary>
    public interface INoticeService
    {
        /// <summary>
        /// お知らせ情報を取得
        /// </summary>
        /// <returns></returns>
        Notice GetNotice();

        /// <summary>
        /// お知らせ情報を既読のデータベースを更新
        /// </summary>
        /// <param name="notice"></param>
        void SetNoticeToDiscard(Notice notice);

        /// <summary>
        /// シェアリングのお知らせ表示する?
        /// </summary>
        /// <param name="isShow"></param>
        void SetIsShowNotice(bool isShow);

        /// <summary>
        /// 設定ファイルからお知らせ表示するかどうかを取得
        /// </summary>
        /// <returns></returns>
        bool GetIsShowNotice();
    }
}
