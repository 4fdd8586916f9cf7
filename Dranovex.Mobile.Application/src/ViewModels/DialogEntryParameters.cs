/*
 * Carries the event item being changed, its index, standard item number, entry type and value type
 * to a dialog, in addition to the base dialog parameters.
 */
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class DialogEntryParameters : MorpheusDialogParameters
    {
        public EventItemChangeViewModel CurrentEvent { get; set; }
        
        public int ItemIndex { get; set; }
        
        public StandardItemNumber ItemNumber { get; set; }
        
        public ItemEntryType EntryType { get; set; }
        
        public ItemValueType ValueType { get; set; }
    }
}
