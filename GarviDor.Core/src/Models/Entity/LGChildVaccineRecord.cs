/*
 * SQLite row for one dose record of a child, identified by vaccine, phase and step. The integer ID
 * key has no AutoIncrement, so the caller sets it.
 */
using System;
using SQLite;

namespace GarviDor.Core.Models.Entity
{
    public class LGChildVaccineRecord
    {
        [PrimaryKey]
        public int ID { get; set; }
        public string ChildID { get; set; }
        public string VaccineID { get; set; }
        public int Phase { get; set; }
        public int Step { get; set; }
        /// <summary>
        /// Both dates are nullable, so a row can exist before it is scheduled or completed.
        /// </summary>
        public DateTime? ScheduledDate { get; set; }
        public DateTime? CompletionDate { get; set; }
        public string Year { get; set; }
        public string LotNO { get; set; }
        public string FacilitiesName { get; set; }

        public string RegistDate { get; set; }
        public string UpdateDate { get; set; }
    }
}
