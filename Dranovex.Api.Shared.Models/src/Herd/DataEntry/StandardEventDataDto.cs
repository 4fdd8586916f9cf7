/*
 * Holds the base fields shared by event data: an optional date, a remark and a technician number.
 */
using System;

namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class StandardEventDataDto
    {
        public DateTimeOffset? EventDate { get; set; }
        public string Remark { get; set; }
        public int TechnicianNumber { get; set; }
    }
}
