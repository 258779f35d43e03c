/*
 * SQLite row for one notice, keyed by an Id that is supplied rather than generated, with start and
 * end dates kept as strings.
 */
using System;
using SQLite;

namespace GarviDor.Core.Models.Entity
{
    public class Notice
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string ContentPath { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public int Type { get; set; }
        public bool IsNeedShow { get; set; }
    }
}
