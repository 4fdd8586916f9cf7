/*
 * Lets the user pick a time for one event item and stores the choice as an ItemChangeData. Prepare
 * copies the item's title, constraint and number from the EventChoiceSelection passed on
 * navigation. SelectTimeCommand then writes the picked value into either the navigation service's
 * current item entry or its current event, and closes the picker. Both paths build the change
 * through GetItemChange, so Prepare must run before the command. DismissPickerCommand closes
 * without changing anything.
 */
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using WorklistType = Dranovex.Mobile.Data.Entities.WorklistType;
using ItemConstraints = Dranovex.Mobile.Data.Entities.ItemConstraints;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class TimePickerViewModel : BaseViewModel<EventChoiceSelection>
    {
        private readonly IBatchEntryService _batchEntryService;
        private EventChoiceSelection _eventChoice;

        public TimePickerViewModel(IMorpheusNavigationService navigationService,
            IBatchEntryService batchEntryService )
        {
            _batchEntryService = batchEntryService;
            NavigationService = navigationService;

            SelectTimeCommand = new MvxAsyncCommand<string>(SelectTimeCommandExecute);
            DismissPickerCommand = new MvxAsyncCommand(DismissPickerCommandExecuteAsync);
        }

        public string CurrentTimeZone => NavigationService.CurrentDairy.TimeZone.ToString();

        private async Task DismissPickerCommandExecuteAsync()
        {
            await NavigationService.Navigation.Close(this);
        }

        public IMvxAsyncCommand<string> SelectTimeCommand { get; set; }
        public IMvxCommand DismissPickerCommand { get; set; }

        public StandardItemNumber ItemNumber { get; private set; }
        public string ItemName { get; private set; }
        public ItemConstraints Constraint { get; private set; }

        /// <summary>
        /// Keeps the whole selection, because its Index and Type are needed later when the time is
        /// picked.
        /// </summary>
        public override void Prepare(EventChoiceSelection eventChoice)
        {
            _eventChoice = eventChoice;
            ItemName = _eventChoice.Title;
            Constraint = _eventChoice.Constraint;
            ItemNumber = _eventChoice.ItemNumber;
        }

        private async Task SelectTimeCommandExecute(string value)
        {
            var itemChange = GetItemChange(value);

            // An item entry under edit takes priority: the value goes onto that entry, which is
            // flagged as edited, and the current event is left untouched.
            if (NavigationService.CurrentItemEntry != null)
            {
                NavigationService.CurrentItemEntry.CowItem.DisplayValue = value;
                // A missing cow or dairy summary falls back to id 0 rather than failing.
                itemChange.CowId = (ulong)(NavigationService.CurrentCow?.Cow.Id ?? 0);
                itemChange.DairyId = NavigationService.CurrentDairySummary?.Id ?? 0;
                itemChange.DisplayValue = value;
                NavigationService.CurrentItemEntry.RawValue = itemChange;
                NavigationService.CurrentItemEntry.IsEdited = true;
                await NavigationService.Navigation.Close(this);
            }
            else
            {
                // Drops any earlier change for the same item number, so the event holds at most
                // one change per item.
                var itemChangeToRemove = NavigationService.CurrentEvent.Items.FirstOrDefault(x => x.ItemNumber == itemChange.ItemNumber);
                if (itemChangeToRemove != null)
                    NavigationService.CurrentEvent.Items.Remove(itemChangeToRemove);

                NavigationService.CurrentEvent.Cells[_eventChoice.Index].Title = value;
                // With no current list, or with a cow card, today's or build card list, the
                // AddEventFromCowcard flag decides; any other list type counts as true.
                var addEventFromCowCardOrWorklistList = NavigationService.CurrentList is null ||
                    NavigationService.CurrentList.ListType == WorklistType.Cowcard ||
                    NavigationService.CurrentList.ListType == WorklistType.todays||
                    NavigationService.CurrentList.ListType == WorklistType.Buildcard
                    ? NavigationService.AddEventFromCowcard
                    : true;
                // AddEventItemChange is always called, and the change joins the event's items if
                // it returns true or the flag above is true.
                if (_batchEntryService.AddEventItemChange(NavigationService.CurrentEvent.DairyCowId,
                    NavigationService.CurrentEvent.EventCode, NavigationService.CurrentDairySummary.Id,
                    NavigationService.CurrentUser.User.Id, itemChange) || addEventFromCowCardOrWorklistList)
                    NavigationService.CurrentEvent.Items.Add(itemChange);

                await NavigationService.Navigation.Close(this);
            }
        }

        /// <summary>
        /// Maps the prepared selection and the raw picked string into a new change; cow and dairy
        /// ids are filled in only on the item-entry path.
        /// </summary>
        private ItemChangeData GetItemChange(string value)
        {
            var itemChange = new ItemChangeData
            {
                ItemNumber = (int)_eventChoice.ItemNumber,
                EntryType = _eventChoice.Type,
                ValueType = _eventChoice.ValueType,
                Value = value
            };

            return itemChange;
        }
    }
}
