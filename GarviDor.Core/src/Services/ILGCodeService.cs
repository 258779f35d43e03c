using System.Collections.Generic;

using GarviDor.Core.Models.Entity;

namespace GarviDor.Core.Services
{
    /// <summary>
    /// LG独自対応　<see cref="LGCodeService"/>
    /// </summary>
    public interface ILGCodeService
    {
        /// <summary>
        /// テーブルLGImageManageに登録したLGCManageを照会
        /// </summary>
        /// <param name="LGCode">指定LGCode情報</param>
        /// <returns></returns>
        LGImageManage FindImageByCode(int LGCode);

        /// <summary>
        /// ジャンル情報を一括取得
        /// </summary>
        /// <returns></returns>
        List<GenreInfo> FindAllGenreInfo();

        /// <summary>
        /// Saves the genres the user selected from the genre list. The other members here look up
        /// the logo image for an LG code and insert or delete all genre rows at once.
        /// </summary>
        void UpdateSelectGenre(List<GenreInfo> selectedInfos);

        /// <summary>
        /// ジャンル情報を一括登録
        /// </summary>
        /// <param name="infos"></param>
        void InsertAllGenreInfo(List<GenreInfo> infos);

        /// <summary>
        /// ジャンル情報を一括削除
        /// </summary>
        void DeleteAllGenreInfo();
    }
}
