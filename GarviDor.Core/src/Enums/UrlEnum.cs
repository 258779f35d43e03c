namespace GarviDor.Core.Enums
{
    /// <summary>
    /// Priverel使用URLタイプ
    /// </summary>
    public enum UrlEnum
    {
        /// <summary>
        /// URL定義なし
        /// </summary>
        UrlNotDefined,

        /// <summary>
        /// 地域情報
        /// </summary>
        UrlTopCityInformation = 1,

        /// <summary>
        /// 日記TOP画面 
        /// </summary>
        UrlTopDiary,

        /// <summary>
        /// 日記編集画面
        /// </summary>
        UrlEditDiary,

        /// <summary>
        /// メモリアル編集画面
        /// </summary>
        UrlEditAnniversary,

        /// <summary>
        /// 発育記録
        /// </summary>
        UrlInfantGraph,

        /// <summary>
        /// 乳児健診情報
        /// </summary>
        UrlMedicalCheckup,

        /// <summary>
        /// 母子健康手帳情報
        /// </summary>
        UrlMaternityGraph,

        /// <summary>
        /// 胎児発育記録
        /// </summary>
        UrlFetusGraph,

        /// <summary>
        /// 妊婦健診情報
        /// </summary>
        UrlMaternityMedicalCheckup,

        /// <summary>
        /// 歯みがきカレンダー
        /// </summary>
        UrlDental,
    }
}
