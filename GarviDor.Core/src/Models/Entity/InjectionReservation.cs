using System;
using SQLite;

namespace GarviDor.Core.Models.Entity
{
    /// <summary>
    /// Keyed by a string Id, which the caller supplies.
    /// </summary>
    public class InjectionReservation
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string ChildId { get; set; }
        public DateTime? ReservationDate { get; set; }
        public DateTime? OperationDate { get; set; }
        public byte ReservationStatus { get; set; }

        public string RegistDate { get; set; }
        public string UpdateDate { get; set; }
    }
}
