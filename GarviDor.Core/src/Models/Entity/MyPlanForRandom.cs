using SQLite;

namespace GarviDor.Core.Models.Entity
{
    /// <summary>
    /// One row per saved activity idea. Dates are kept as strings, so they sort and compare as
    /// text.
    /// </summary>
    public class MyPlanForRandom
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// 登録先の子どものID
        /// </summary>
        public string ChildId { get; set; }

        /// <summary>
        /// 「あれやりたい」、体験ネタの名称
        /// </summary>
        public string Plan { get; set; }

        /// <summary>
        /// 「あれやりたい」、体験ネタの体験できる場所など
        /// </summary>
        public string LinkUrl { get; set; }

        /// <summary>
        /// マイブランへの登録日
        /// </summary>
        public string RegistDate { get; set; }

        /// <summary>
        /// マイブランへの登録日時
        /// </summary>
        public string UpdateDate { get; set; }
    }
}
