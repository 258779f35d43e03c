/*
 * SQLite row holding one plan text and link per child; ChildId is the primary key, so each child
 * has at most one row.
 */
using SQLite;

namespace GarviDor.Core.Models.Entity
{
    public class MyPlan
    {
        [PrimaryKey]
        public string ChildId { get; set; }
        public string Plan { get; set; }
        public string LinkUrl { get; set; }

        public string RegistDate { get; set; }
        public string UpdateDate { get; set; }
    }
}
