/*
 * SQLite row for one child, keyed by an auto-incremented integer Id, with a separate string
 * ChildId that other tables use for their ChildId fields.
 */
using SQLite;

namespace GarviDor.Core.Models.Entity
{
    public class Child
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        /// <summary>
        /// Id is the database key; this string is the value that other tables store as their child
        /// reference.
        /// </summary>
        public string ChildId { get; set; }        //互換性を保つため
        public string Name { get; set; }
        public int Gender { get; set; }
        public string ExpectedBirthday { get; set; }
        public string Birthday { get; set; }

        public int ChildType { get; set; }
        public string UsefulInfo { get; set; }
        public bool IsMyMeByoRegistered { get; set; }
        public int? Icon { get; set; }
        public int? ImgColor { get; set; }



        public string RegistDate { get; set; }
        public string UpdateDate { get; set; }


        /// <summary>
        /// Returns Name, so a Child bound directly to a list or converted to text shows its name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
