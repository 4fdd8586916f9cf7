/*
 * Holds the progress of one worklist: counts of to-do, open, closed and delivered changes, the
 * time of the last change, and the overall status.
 */
using System;

namespace Dranovex.Mobile.Data.Entities
{
    public class HerdWorklistStatus
    {
        public int TodoCount { get; set; }

        public int OpenChangeCount { get; set; }

        public int ClosedChangeCount { get; set; }

        public int DeliveredChangeCount { get; set; }

        public DateTimeOffset? LastChange { get; set; }

        public ChangeStatus ListStatus { get; set; }
    }
}
