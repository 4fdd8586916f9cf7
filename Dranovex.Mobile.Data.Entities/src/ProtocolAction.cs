/*
 * Records one scheduled protocol task for a cow: the ids tying it to a dairy, plan, task and
 * usage, its date, status and type, flags for required, cancelled, overdue and synced, and a
 * snapshot of the cow's state.
 */
using System;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Data.Entities
{
    public class ProtocolAction
    {
        public Guid Id { get; set; }

        public ulong DairyId { get; set; }

        public ulong DairyCowId { get; set; }

        public ulong ProtocolPlanId { get; set; }

        public ulong TaskId { get; set; }

        /// <summary>
        /// This id and UserId are nullable, so the action can be stored with neither set.
        /// </summary>
        public ulong? DairyTechnicianId { get; set; }

        public ulong? UserId { get; set; }

        public ulong UsageId { get; set; }

        public string PremiseId { get; set; }
        
        public DateTimeOffset ActionDate { get; set; }

        public ActionStatus ActionStatus { get; set; }

        public AnimalTaskType ActionType { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        /// <summary>
        /// Null until the action is completed.
        /// </summary>
        public DateTimeOffset? CompletedAt { get; set; }

        public bool IsDeleted { get; set; }

        public bool IsRequired { get; set; }

        public bool IsCancelled { get; set; }

        /// <summary>
        /// Stored as a plain flag rather than derived from ActionDate, so it keeps whatever value
        /// was last assigned.
        /// </summary>
        public bool IsOverDue { get; set; }

        /// <summary>
        /// Unlike the nullable cow figures below, this and CowNumber are plain ints that read zero
        /// when unset.
        /// </summary>
        public int DayNumber { get; set; }
        
        public int CowNumber { get; set; }
        
        public bool Synchronized { get; set; }

        public int PenNumber { get; set; }

        public string ActionName { get; set; }

        public string ProtocolName { get; set; }

        public ProtocolType ProtocolType { get; set; }

        public string Remark { get; set; }

        public ulong? PenId { get; set; }

        public bool IsWrongPen { get; set; }

        /// <summary>
        /// This field and the ones that follow are nullable, so missing cow data stays distinct
        /// from a real zero.
        /// </summary>
        public IdentificationType? IdentificationType { get; set; }

        public int? ProtocolNumber { get; set; }

        public int? DaysInMilk { get; set; }

        public int? Lactation { get; set; }

        /// <summary>
        /// A string, unlike the numeric cow figures around it, so it holds text as given.
        /// </summary>
        public string Age { get; set; }

        public int? DaysCarriedCalf { get; set; }

        public int? TimesBred { get; set; }
    }
}
