/*
 * Holds one cow entered on a worklist: its ids, cow and pen numbers, the item values and events
 * recorded, the list type, identity values and its source farm.
 */
using System.Collections.Generic;

namespace Dranovex.Mobile.Data.Entities
{
    public class WorklistCow
    {
        /// <summary>
        /// An int, unlike the ulong ids of the other entities here.
        /// </summary>
        public int Id { get; set; }
        
        public ulong DairyCowId { get; set; }
        
        public ulong DairyId { get; set; }
        
        public ulong WorklistId { get; set; }
        
        public ulong UserId { get; set; }
        
        public int CowNumber { get; set; }
        
        public int PenNumber { get; set; }
        
        /// <summary>
        /// Neither list is initialized, so each is null until assigned.
        /// </summary>
        public List<CowItem> Items { get; set; }
        
        public List<EventChangeData> Events { get; set; }
        
        public bool IsAddAnimalToList { get; set; }

        public WorklistType ListType { get; set; }

        /// <summary>
        /// The identifier value the cow is known by on the list.
        /// </summary>
        public string IdentityValue { get; set; }

        public string VisualId { get; set; }

        public string SourceFarm { get; set; }

        public ulong SourceFarmId { get; set; }
    }
}
