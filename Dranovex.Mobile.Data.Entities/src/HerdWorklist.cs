/*
 * Defines a whole herd worklist: its naming and command strings, its type and date, the item
 * columns it refers to, and the cows entered on it.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Mobile.Data.Entities
{
    public class HerdWorklist
    {
        public ulong Id { get; set; }
        
        public ulong DairyId { get; set; }
        
        public DateTimeOffset CreatedAt { get; set; }
        
        public DateTimeOffset? UpdatedAt { get; set; }
        
        public bool IsDeleted { get; set; }
        
        public string ListName { get; set; }
        
        public string ListDescription { get; set; }
        
        public string ListCommand { get; set; }
        
        public DateTimeOffset ListDate { get; set; }
        
        public WorklistType ListType { get; set; }
        
        public string OnDoneCommand { get; set; }
        
        public string PostProcessCommand { get; set; }

        /// <summary>
        /// None of the collections here have initializers, so each one stays null until it is
        /// assigned.
        /// </summary>
        public List<WorklistItem> ReferencedItems { get; set; }
        
        /// <summary>
        /// A bare int array rather than a list, so it can't grow in place once set.
        /// </summary>
        public int[] DisplayedItems { get; set; }
        
        /// <summary>
        /// Each WorklistCow holds its own item values and events for one cow on this list.
        /// </summary>
        public List<WorklistCow> DairyCows { get; set; }
        
        public int TodoCount { get; set; }
    }
}
