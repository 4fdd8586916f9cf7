/*
 * Holds one entered value for one numbered item of a cow, with its value and entry types, and its
 * sending state and date.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    public class ItemChangeData
    {
        public Guid Id { get; set; }
        
        public int ItemNumber { get; set; }

        public ItemValueType ValueType { get; set; }
        
        /// <summary>
        /// Value and DisplayValue are object, so the stored form and the shown form can be of
        /// different types.
        /// </summary>
        public object Value { get; set; }
        
        public object DisplayValue { get; set; }
        
        public ItemEntryType EntryType { get; set; }
        
        public bool NoInformation { get; set; }
        
        public ulong DairyId { get; set; }
        
        public ulong CowId { get; set; }
        
        public bool AlreadySent { get; set; }

        /// <summary>
        /// A new instance starts enabled, while IsEdition and the other bools start false.
        /// </summary>
        public bool IsEnabled { get; set; } = true;
        
        public bool IsEdition { get; set; } = false;

        public DateTimeOffset ShippingDate { get; set; }
    }
}
