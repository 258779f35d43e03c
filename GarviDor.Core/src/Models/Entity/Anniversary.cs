/*
 * SQLite row holding a title, icon name and link for one child, keyed by an auto-incremented Id,
 * with dates kept as strings.
 */
using SQLite;

namespace GarviDor.Core.Models.Entity
{
    public class Anniversary
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string ChildId { get; set; }
        public string Title { get; set; }
        public string IconName { get; set; }
        public string LinkURL { get; set; }

        public string RegistDate { get; set; }
        public string UpdateDate { get; set; }
    }
}
