using System;

namespace Dranovex.Models.Herd
{
    /// <summary>
    /// One protocol enrolment on a cow, in a form ready for display.
    /// </summary>
    public class ActiveProtocol
    {
        public DateTimeOffset EventDate { get; set; }
        public string EventName { get; set; }
        public ulong ResponsibleId { get; set; }
        public ushort ProtocolNumber { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// DayNumber is the current day within the protocol, and Duration is its length.
        /// </summary>
        public int DayNumber { get; set; }
        public int Duration { get; set; }
        /// <summary>
        /// Describes if any active protocol at this cow needs treatment
        /// </summary>
        public bool NeedsTreatment { get; set; }
        public bool NeedsCheck { get; set; }
        /// <summary>
        /// Shows is at least one protocol for the cow is enrolled or need check / treatment
        /// </summary>
        public bool IsActive { get; set; }
    }
}
