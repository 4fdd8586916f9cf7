/*
 * Holds one protocol entry for an animal and has no logic: the event and its responsible id, the
 * day number within the protocol and its duration, and whether treatment or a check is due.
 */
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ActiveProtocolDto
    {
        public DateTimeOffset EventDate { get; set; } 
        public string EventName { get; set; } 
        public ulong ResponsibleId { get; set; } 
        public ushort ProtocolNumber { get; set; } 
        public string Remarks { get; set; } 
        public int DayNumber { get; set; } 
        public int Duration { get; set; } 
        public bool NeedsTreatment { get; set; } 
        public bool NeedsCheck { get; set; }
        public bool IsActive { get; set; } 
    }
}
