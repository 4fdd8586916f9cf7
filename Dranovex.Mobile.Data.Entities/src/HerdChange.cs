/*
 * Holds one stored change made against a herd worklist, naming the worklist, the user, the
 * responsible person, the dairy and optionally a cow and a pen, with its identification type,
 * status, change type and event payload.
 */
using System;
using Dranovex.Models.Herd;
using Dranovex.Models.Herd.DataEntry;

namespace Dranovex.Mobile.Data.Entities
{
    public class HerdChange
    {
        public ulong Id { get; set; }
        
        public DateTimeOffset CreatedAt { get; set; }
        
        public DateTimeOffset? UpdatedAt { get; set; }

        public ulong HerdWorklistId { get; set; }

        public ulong UserId { get; set; }

        public ulong ResponsibleId { get; set; }

        public ulong DairyId { get; set; }
        
        /// <summary>
        /// Nullable, as is PenId, so a change can be recorded with no cow or no pen attached.
        /// </summary>
        public ulong? DairyCowId { get; set; }

        public ulong? PenId { get; set; }

        public bool IsDeleted { get; set; }
        
        public IdentificationType IdentificationType { get; set; }
        
        public ChangeStatus ChangeStatus { get; set; }
        
        public HerdChangeType ChangeType { get; set; }
        
        public EventsChangeData ChangeData { get; set; }
        
        /// <summary>
        /// A plain int, so it reads zero by default even when PenId is null.
        /// </summary>
        public int PenNumber { get; set; }
        
        public bool PendingEvents { get; set; }
    }
}
