/*
 * SQLite row giving the interval rules for one phase and step of a vaccine. SpanTo and the
 * LegalVaccination span fields are nullable, so a rule may have no upper bound or no legal range.
 */
using SQLite;

namespace GarviDor.Core.Models.Entity
{
    public class LGVaccineSchedule
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string VaccineID { get; set; }
        public int Phase { get; set; }
        public int Step { get; set; }
        public int TotalStep { get; set; }
        public int SpanFrom { get; set; }
        public int? SpanTo { get; set; }
        public int SpanType { get; set; }
        public int CalcTypeFrom { get; set; }
        public int CalcTypeTo { get; set; }
        public int? LegalVaccinationSpanFrom { get; set; }
        public int? LegalVaccinationSpanTo { get; set; }
        public int? LegalVaccinationSpanType { get; set; }
        public string LegalVaccinationText { get; set; }
        public int VaccineSpecialType { get; set; }
        public string LGCode { get; set; }

    }
}
