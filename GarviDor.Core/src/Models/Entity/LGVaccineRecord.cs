/*
 * SQLite row for one vaccine dose of a child, keyed by an auto-incremented Id. Phase and Step are
 * bytes here, so their values are limited to 0–255.
 */
using System;
using SQLite;

namespace GarviDor.Core.Models.Entity
{
    public class LGVaccineRecord
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int? RecordId { get; set; } //アプリ独自のため不要
        public string ChildId { get; set; }
        public string VaccineId { get; set; }
        public string VaccineName { get; set; }
        public byte Phase { get; set; }
        public byte Step { get; set; }
        public string Year { get; set; }
        public DateTime? ScheduledDate { get; set; }
        public DateTime? CompletionDate { get; set; }
        public DateTime? ReservationDate { get; set; }

        public string RegistDate { get; set; }
        public string UpdateDate { get; set; }
    }
}
