/*
 * Carries one cow event for ingestion: the cow's state at the event, an optional StandardEventCode
 * next to a free event name and numeric code, a remark, and untyped Details.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models
{
    public class CowEventIngestionDto
    {
        public ulong DairyCowId { get; set; }
        public byte Lactation { get; set; }
        public ushort DaysInMilk { get; set; }
        public ushort PenNumber { get; set; }
        public DateTime EventDate { get; set; }
        public StandardEventCode? StandardEventCode { get; set; }

        public string EventName { get; set; }
        public byte EventCode { get; set; }

        public string Remark { get; set; }
        public object Details { get; set; }
    }
}
