/*
 * Plain data record for a task scheduled against one dairy cow, carrying its identifiers, timing,
 * status and flags, with no behavior of its own.
 */
using System;

namespace Dranovex.Models.Herd
{
    public class BaseAnimalTask
    {
        public ulong Id { get; set; }
        public ulong DairyId { get; set; }
        public ulong DairyCowId { get; set; }
        /// <summary>
        /// These links are nullable, so a task can exist without a protocol plan, cow event,
        /// technician, pen or user.
        /// </summary>
        public ulong? ProtocolPlanId { get; set; }
        public ulong? CowEventId { get; set; }
        public ulong? DairyTechnicianId { get; set; }
        public ulong? PenId {get;set;}
        public ulong? UserId { get; set; }
        public DateTimeOffset ActionDate { get; set; }
        public string ActionName { get; set; }
        public ActionStatus ActionStatus { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        /// <summary>
        /// UpdatedAt and CompletedAt stay null until set, while CreatedAt and ActionDate always
        /// hold a value.
        /// </summary>
        public DateTimeOffset? UpdatedAt { get; set; }
        public DateTimeOffset? CompletedAt { get; set; }
        public AnimalTaskType ActionType { get; set; }
        public DairyCowHerdStatus HerdStatus { get; set; }
        public IdentificationType IdentificationType { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsRequired { get; set; }
        public bool IsCancelled { get; set; }
        public bool IsWrongPen { get; set; }
    }
}
