/*
 * SQLite row describing one vaccine, keyed by its string VaccineID. It has ordering and type codes
 * and a nullable SimultaGroup for vaccines without a group.
 */
using SQLite;

namespace GarviDor.Core.Models.Entity
{
    public class LGVaccine
    {
        [PrimaryKey]
        public string VaccineID { get; set; }
        public string VaccineName { get; set; }
        public int InoculationType { get; set; }
        public int GenderType { get; set; }
        public int DisplayOrder { get; set; }
        public int VaccineType { get; set; }
        public int? SimultaGroup { get; set; }
        public bool IsDeprecated { get; set; }
    }
}
