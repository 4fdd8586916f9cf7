/*
 * Wraps one cow item for the edit list, tying the base CowItemViewModel display to its entry
 * definition, its original CowItem and its edit state. IsEdited drives UpdatedValue, and RawValue
 * carries the change payload that the editor list submits for edited rows.
 */
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Application.ViewModels.Cohs.EditCowItem
{
    public class EditCowItemViewModel : CowItemViewModel
    {
        private bool _isEdited;
        private string _updatedValue;


        public EditCowItemViewModel(IMorpheusNavigationService navigationService,
            CowItem item,
            int cowItemDefinition,
            ItemEntryDefinition itemDefinition)
            : base(navigationService, item, cowItemDefinition, ItemDisplayModes.CowCard, false)
        {
            ItemDefinition = itemDefinition;
            // UpdatedValue starts as the base view model's Value.
            UpdatedValue = Value;
            CowItem = item;
        }

        public ItemEntryDefinition ItemDefinition { get; }

        public bool IsEdited
        {
            get { return _isEdited; }
            set
            {
                _isEdited = value;
                // Setting IsEdited recomputes UpdatedValue: an edited string item shows the
                // CowItem's display text. Any other case, including clearing the flag, uses
                // ParseItemValue on that item.
                UpdatedValue = _isEdited && ItemDefinition.ValueType == ItemValueType.String ? CowItem.DisplayValue: ParseItemValue(CowItem);
                RaisePropertyChanged("IsEdited");
            }
        }

        public string UpdatedValue
        {
            get { return _updatedValue; }
            set
            {
                _updatedValue = value;
                RaisePropertyChanged("UpdatedValue");
            }
        }

        public CowItem CowItem { get; }

        public ItemChangeData RawValue { get; set; }
    }
}
