/*
 * A nurse record row whose Id SQLite assigns on insert; all other fields, dates included, are
 * plain strings.
 */
using SQLite;

namespace GarviDor.Core.Models.Entity
{
    public class HealthCareNurse
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public string Area { get; set; }
        public string NurseName { get; set; }
        public string AreaManager { get; set; }
        public string RegistDate { get; set; }
        public string UpdateDate { get; set; }

    }
}
