/*
 * Describes an open worklist by joining its definition fields (name, description, commands, type
 * and date) with the progress counters and status that HerdWorklistStatus also holds.
 */
using System;

namespace Dranovex.Mobile.Data.Entities
{
    public class HerdOpenWorklist
    {
        public ulong Id { get; set; }
        
        public ulong DairyId { get; set; }

        public string ListName { get; set; }

        public string ListDescription { get; set; }

        public string ListCommand { get; set; }

        public WorklistType ListType { get; set; }

        public DateTimeOffset ListDate { get; set; }

        public DateTimeOffset? UpdateAt { get; set; }

        public DateTimeOffset CreatedAt { get; set; }
        
        public string OnDoneCommand { get; set; }

        public string PostProcessCommand { get; set; }

        /// <summary>
        /// This counter and the four fields after it match HerdWorklistStatus member for member, so
        /// values can be copied across by name.
        /// </summary>
        public int TodoCount { get; set; }

        public int OpenChangeCount { get; set; }

        public int ClosedChangeCount { get; set; }

        public int DeliveredChangeCount { get; set; }

        public DateTimeOffset? LastChange { get; set; }

        public ChangeStatus ListStatus { get; set; }
    }
}
