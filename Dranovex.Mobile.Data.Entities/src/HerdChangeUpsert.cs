/*
 * Carries the fields for creating or updating a herd change, with a Guid Id and a separate numeric
 * ChangeId, plus a flag for adding the animal to the list.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    public class HerdChangeUpsert
    {
        public Guid Id { get; set; }
        
        public ulong ResponsibleId { get; set; }
        
        public ulong? PenId { get; set; }
        
        public ulong? DairyCowId { get; set; }
        
        public IdentificationType IdentificationType { get; set; }
        
        public HerdChangeType ChangeType { get; set; }
        
        /// <summary>
        /// Typed as object, so any payload can be assigned and readers must cast it back to the
        /// type they expect.
        /// </summary>
        public object ChangeData { get; set; }
        
        public ChangeStatus ChangeStatus { get; set; }
        
        public DateTimeOffset CreatedAt { get; set; }
        
        public int PenNumber { get; set; }
        
        public ulong DairyId { get; set; }
        
        public ulong WorklistId { get; set; }
        
        public bool IsDeleted { get; set; }
        
        /// <summary>
        /// Kept apart from the Guid Id above, so the two identifiers must not be swapped.
        /// </summary>
        public ulong ChangeId { get; set; }
        
        public bool AddAnimalToList { get; set; }
    }
}
