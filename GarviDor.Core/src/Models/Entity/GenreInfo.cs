/*
 * One genre row keyed by GenreID, with a name, a selection flag and an Order value.
 */
using SQLite;

namespace GarviDor.Core.Models.Entity
{
    public class GenreInfo
    {
        [PrimaryKey]
        public int GenreID { get; set; }

        public string GenreName { get; set; }

        public bool IsSelected { get; set; }

        public int Order { get; set; }
    }
}
