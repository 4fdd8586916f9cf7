/*
 * Turns an event item's entry and value type into a parameterless Action that, when run, opens the
 * matching entry screen for one cell of a batch entry event. GetActionByItemType records each
 * item's cell index in a shared dictionary and stores the event. Every returned handler follows
 * the same order: it publishes CurrentEvent to the navigation service and refreshes the current
 * cow. It then navigates with a selection payload built from the event's item definitions and the
 * recorded cell index. Handlers read CurrentEvent and the index dictionary when they run, not when
 * they are created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.BatchEntries.Protocols;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries.ItemEntryBuilder
{
    public class ActionEntryDispacher : IActionEntryDispacher
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IHerdService _herdService;
        private readonly IBatchEntryService _batchEntryService;

        /// <summary>
        /// Maps each item number to the position of its cell in CurrentEvent.Cells. Handlers use it
        /// to build titles and payload indexes, and the protocol handler uses it to find the pen
        /// and remark cells.
        /// </summary>
        private IDictionary<StandardItemNumber, int> _indexDictionary = new Dictionary<StandardItemNumber, int>();
        public ActionEntryDispacher(IMorpheusNavigationService navigationService,
            IHerdService herdService, IBatchEntryService batchEntryService)
        {
            _navigationService = navigationService;
            _herdService = herdService;
            _batchEntryService = batchEntryService;
        }

        /// <summary>
        /// Called once per item to build its handler. The switch tries the entry type first and
        /// looks at the value type only for prompts. For example, a List item gets the option
        /// picker whatever its value type, while a Prompt item with Time value gets the time
        /// picker.
        /// </summary>
        public Action GetActionByItemType(StandardItemNumber itemNum, string itemName, ItemEntryType entryType, ItemValueType valueType,
            EventItemChangeViewModel eventChangeItem, int index,
            bool isProtocol = false)
        {
            // Overwritten on every call. All handlers from this instance therefore act on the
            // event passed most recently, not necessarily the one they were built for.
            CurrentEvent = eventChangeItem;

            // The protocol branch returns before the index is recorded, so protocol items never
            // appear in the dictionary.
            if (isProtocol)
                return SelectProtocolCommandExecuteAsync;

            // Dictionary.Add throws ArgumentException if the same item number is registered twice
            // on this instance, so each item number may be dispatched only once.
            _indexDictionary.Add(itemNum, index);

            switch (entryType)
            {
                case ItemEntryType.Prompt:
                    switch (valueType)
                    {
                        case ItemValueType.Number:
                        case ItemValueType.Text:
                        case ItemValueType.Integer:
                            return () => SelectPromptCommandExecuteAsync(itemNum, entryType, valueType);
                        case ItemValueType.Date:
                            // Only the CDAT item on an event whose code equals CDate goes to the
                            // conception date screen. A CDAT item on any other event, or any other
                            // date item, uses the plain date picker.
                            if (itemNum == StandardItemNumber.CDAT && CurrentEvent.EventCode == (int)StandardEventCode.CDate)
                                return () => SelectCDateCommandExecuteAsync(itemNum);
                            else
                                return () => DatePromptCommand(itemNum, entryType, valueType, itemName);

                        case ItemValueType.Time:
                            return () => TimePromptCommand(itemNum, entryType, valueType, itemName);
                        // Prompt value types other than those listed are entered as text.
                        default:
                            return () => SelectPromptCommandExecuteAsync(itemNum, entryType, ItemValueType.Text);
                    }
                // These five entry types share the option picker, which is filled from the item
                // definition's choices.
                case ItemEntryType.List:
                case ItemEntryType.YesNo:
                case ItemEntryType.Plan:
                case ItemEntryType.Rule:
                case ItemEntryType.Inv:
                    return () => SelectCellCommandExecuteAsync(itemNum, entryType, valueType);
                case ItemEntryType.Sire:
                    return SelectSireCommandExecuteAsync;
                case ItemEntryType.Pen:
                    return SelectPenCommandExecuteAsync;
                case ItemEntryType.Donor:
                    return SelectDonorCodeCommandExecuteAsync;
                case ItemEntryType.Calf:
                    return () => SelectCalfCommandExecuteAsync(itemNum);
                case ItemEntryType.Embryo:
                    return () => SelectEmbryoCommandExecuteAsync(itemNum);
                default:
                    // Any entry type not matched above opens the cow card instead of an entry
                    // screen.
                    return ShowCowCardCommandExecuteAsync;
            }
        }

        /// <summary>
        /// Copies the pen and remark cell indexes onto the shared event only when those items were
        /// registered, so protocol selection can find those cells. Missing items leave the event's
        /// indexes untouched.
        /// </summary>
        private async void SelectProtocolCommandExecuteAsync()
        {
            _navigationService.CurrentEvent = CurrentEvent;
            await UpdateCurrentCowAsync();
            if (_indexDictionary.ContainsKey(StandardItemNumber.PEN))
                _navigationService.CurrentEvent.PenIndex = _indexDictionary[StandardItemNumber.PEN];

            if (_indexDictionary.ContainsKey(StandardItemNumber.REM))
                _navigationService.CurrentEvent.RemarkIndex = _indexDictionary[StandardItemNumber.REM];

            await _navigationService.Navigation.Navigate<ProtocolSelectionViewModel, object>(CurrentEvent.Protocols);
        }

        /// <summary>
        /// Uses First, so the event must contain a definition for the calf item number. The title
        /// wraps the cell's default title in the localized calf entry format.
        /// </summary>
        private async void SelectCalfCommandExecuteAsync(StandardItemNumber itemNum)
        {
            _navigationService.CurrentEvent = CurrentEvent;
            await UpdateCurrentCowAsync();
            // The lookup casts the enum to int because definitions store item numbers as integers.
            var calfItemDefinition = CurrentEvent.ItemsDefinitions.First(i => i.ItemNumber == (int)itemNum);
            await _navigationService.Navigation.Navigate<CalfEntryViewModel, object>(
              new EventChoiceSelection()
              {
                  Type = calfItemDefinition.EntryType,
                  ItemNumber = (StandardItemNumber)calfItemDefinition.ItemNumber,
                  ValueType = calfItemDefinition.ValueType,
                  Constraint = calfItemDefinition.Constraints,
                  ItemName = calfItemDefinition.ItemName,
                  Title = string.Format(LocalizedResources.Calf_Entry_Title,
                      _navigationService.CurrentEvent.Cells[_indexDictionary[itemNum]].GetDefaultTitle()),
                  Value = calfItemDefinition?.Value,
                  Index = _indexDictionary[itemNum]
              });
        }

        /// <summary>
        /// Opens the conception date screen only when a sire cell is known, and passes that cell's
        /// index as SireIndex. Without a sire item the action does nothing after refreshing the
        /// cow.
        /// </summary>
        private async void SelectCDateCommandExecuteAsync(StandardItemNumber itemNum)
        {
            _navigationService.CurrentEvent = CurrentEvent;
            var cDateItemDefinition = CurrentEvent.ItemsDefinitions.First(i => i.ItemNumber == (int)itemNum);
            await UpdateCurrentCowAsync();

            var sireItemValue = GetSireItemNumber();
            if (sireItemValue.HasValue)
            {
                await _navigationService.Navigation.Navigate<ConceptionDateViewModel, object>(
                    new EventChoiceSelection()
                    {
                        Type = cDateItemDefinition.EntryType,
                        ItemNumber = (StandardItemNumber)cDateItemDefinition.ItemNumber,
                        ValueType = cDateItemDefinition.ValueType,
                        Constraint = cDateItemDefinition.Constraints,
                        ItemName = cDateItemDefinition.ItemName,
                        Title = _navigationService.CurrentEvent.Cells[_indexDictionary[itemNum]].GetDefaultTitle(),
                        Value = cDateItemDefinition?.Value,
                        Index = _indexDictionary[itemNum],
                        SireIndex = sireItemValue.Value
                    });
            }
        }

        /// <summary>
        /// Returns the cell index of the sire item, giving SIR1 precedence over AISireName. For
        /// example, with SIR1 at cell 3 and AISireName at cell 5 it returns 3, and with neither
        /// registered it returns null.
        /// </summary>
        private int? GetSireItemNumber()
        {
            if (_indexDictionary.ContainsKey(StandardItemNumber.SIR1))
                return _indexDictionary[StandardItemNumber.SIR1];
            if (_indexDictionary.ContainsKey(StandardItemNumber.AISireName))
                return _indexDictionary[StandardItemNumber.AISireName];
            return null;
        }

        /// <summary>
        /// Like the calf handler, but the payload also carries the whole index dictionary. The
        /// embryo screen can then locate other cells of the same event.
        /// </summary>
        private async void SelectEmbryoCommandExecuteAsync(StandardItemNumber itemNum)
        {
            _navigationService.CurrentEvent = CurrentEvent;
            await UpdateCurrentCowAsync();
            var embryoItemDefinition = CurrentEvent.ItemsDefinitions.First(i => i.ItemNumber == (int)itemNum);
            await _navigationService.Navigation.Navigate<EmbryoSelectionViewModel, object>(
            new EventChoiceSelection()
            {
                Type = (ItemEntryType)embryoItemDefinition?.EntryType,
                ItemNumber = (StandardItemNumber)embryoItemDefinition.ItemNumber,
                ValueType = (ItemValueType)embryoItemDefinition?.ValueType,
                Constraint = embryoItemDefinition?.Constraints,
                ItemName = embryoItemDefinition?.ItemName,
                Title = _navigationService.CurrentEvent.Cells[_indexDictionary[itemNum]].GetDefaultTitle(),
                Value = embryoItemDefinition?.Value,
                Index = _indexDictionary[itemNum],
                IndexDictionary = _indexDictionary
            });
        }

        /// <summary>
        /// Builds a title of the form "&lt;cell title&gt; &lt;localized 'for'&gt; &lt;display
        /// id&gt;" so the picker names the cow. The item definition supplies only the constraints,
        /// while type, number and name come from the arguments.
        /// </summary>
        private async void DatePromptCommand(StandardItemNumber itemNum, ItemEntryType entryType, ItemValueType valueTyp, string itemName)
        {
            _navigationService.CurrentEvent = CurrentEvent;
            await UpdateCurrentCowAsync();

            var item = CurrentEvent.ItemsDefinitions.FirstOrDefault(x => x.ItemNumber == (int)itemNum);

            _navigationService.Navigation.Navigate<DatePickerViewModel, EventChoiceSelection>(new EventChoiceSelection
            {
                Type = entryType,
                ItemNumber = itemNum,
                ValueType = valueTyp,
                Index = _indexDictionary[itemNum],
                Constraint = item.Constraints,
                ItemName = itemName,
                Title = _navigationService.CurrentEvent.Cells[_indexDictionary[itemNum]].GetDefaultTitle() + " " + LocalizedResources.Misc_For + " " + CurrentEvent.DisplayIdentityNumber
            });

        }

        /// <summary>
        /// Mirror of the date prompt with the time picker view model, using the same title format
        /// and the same payload fields.
        /// </summary>
        private async void TimePromptCommand(StandardItemNumber itemNum, ItemEntryType entryType, ItemValueType valueTyp, string itemName)
        {
            _navigationService.CurrentEvent = CurrentEvent;
            await UpdateCurrentCowAsync();

            var item = CurrentEvent.ItemsDefinitions.FirstOrDefault(x => x.ItemNumber == (int)itemNum);

            _navigationService.Navigation.Navigate<TimePickerViewModel, EventChoiceSelection>(new EventChoiceSelection
            {
                Type = entryType,
                ItemNumber = itemNum,
                ValueType = valueTyp,
                Index = _indexDictionary[itemNum],
                Constraint = item.Constraints,
                ItemName = itemName,
                Title = _navigationService.CurrentEvent.Cells[_indexDictionary[itemNum]].GetDefaultTitle() + " " + LocalizedResources.Misc_For + " " + CurrentEvent.DisplayIdentityNumber
            });
        }

        /// <summary>
        /// Offers the farm's pens, narrowed to the pen item's choices when the event defines any.
        /// The selected value goes back to the PEN cell.
        /// </summary>
        private async void SelectPenCommandExecuteAsync()
        {
            // Assigns a fallback event code before the event is published to the navigation
            // service, so the pen screen always sees a code.
            if (CurrentEvent.StandardEventCode == null)
                CurrentEvent.StandardEventCode = StandardEventCode.BLSERUM;
            _navigationService.CurrentEvent = CurrentEvent;
            await UpdateCurrentCowAsync();
            // Pen numbers become option values, and their string forms become labels.
            var pens = _batchEntryService.GetPens().Select(p => new ChoiceDefinition() { Value = p.PenNumber, Label = p.PenNumber.ToString() }).ToList() ?? new List<ChoiceDefinition>();
            // Takes the first item definition whose entry type is Pen. If there is none, an empty
            // definition is used and its choices count as an empty filter.
            var itemEntryDefinitionFilters = CurrentEvent.ItemsDefinitions.Where(x => x.EntryType == ItemEntryType.Pen) ?? new List<ItemEntryDefinition>();
            var itemEntryDefinitionFilter = itemEntryDefinitionFilters?.Count() > 0 ? itemEntryDefinitionFilters?.First() ?? new ItemEntryDefinition() : new ItemEntryDefinition();
            var pensFilter = itemEntryDefinitionFilter?.Choices ?? new List<ChoiceDefinition>();

            // With no filter choices every pen is offered. For example, pens 1, 2 and 7 with
            // filter choices "2" and "7" leave pens 2 and 7.
            List<ChoiceDefinition> filteredPens = pens;
            if (pensFilter.Count() > 0)
            {
                // Compares by string form, so a choice stored as the text "2" matches pen number
                // 2.
                filteredPens = pens.Where(p => pensFilter.Any(p2 => p2.Value?.ToString() == p.Value?.ToString())).ToList();
            }
            await _navigationService.Navigation.Navigate<EventOptionsViewModel, EventChoiceSelection>(
               new EventChoiceSelection()
               {
                   Type = ItemEntryType.Pen,
                   ItemNumber = StandardItemNumber.PEN,
                   ValueType = ItemValueType.Number,
                   Title = _navigationService.CurrentEvent.Cells[_indexDictionary[StandardItemNumber.PEN]].GetDefaultTitle(),
                   Index = _indexDictionary[StandardItemNumber.PEN],
                   OptionItems = filteredPens ?? new List<ChoiceDefinition>(),
               });
        }

        /// <summary>
        /// Opens cow search so a donor cow can be picked for the EMBRYO_DONOR cell. The payload
        /// holds only the cell's type, item number and index.
        /// </summary>
        private async void SelectDonorCodeCommandExecuteAsync()
        {
            _navigationService.CurrentEvent = CurrentEvent;
            await UpdateCurrentCowAsync();
            await _navigationService.Navigation.Navigate<CowSearchViewModel, object>(
            new EventChoiceSelection()
            {
                Type = ItemEntryType.Donor,
                ItemNumber = StandardItemNumber.EMBRYO_DONOR,
                ValueType = ItemValueType.Text,
                Index = _indexDictionary[StandardItemNumber.EMBRYO_DONOR]
            });
        }

        /// <summary>
        /// Passes only the sire cell index, chosen as in GetSireItemNumber, to sire search. If
        /// neither sire item is registered, no navigation happens.
        /// </summary>
        private async void SelectSireCommandExecuteAsync()
        {
            _navigationService.CurrentEvent = CurrentEvent;
            await UpdateCurrentCowAsync();

            var sireItemNumber = GetSireItemNumber();
            if (sireItemNumber.HasValue)
                await _navigationService.Navigation.Navigate<SireSearchViewModel, object>(sireItemNumber);
        }

        /// <summary>
        /// Fills the options from the matching item definition's choices. A missing definition or a
        /// null choice list gives an empty list.
        /// </summary>
        private async void SelectCellCommandExecuteAsync(StandardItemNumber itemNum, ItemEntryType entryType, ItemValueType valueType)
        {
            _navigationService.CurrentEvent = CurrentEvent;
            await UpdateCurrentCowAsync();
            await _navigationService.Navigation.Navigate<EventOptionsViewModel, EventChoiceSelection>(
                new EventChoiceSelection()
                {
                    Type = entryType,
                    ItemNumber = itemNum,
                    ValueType = valueType,
                    Title = _navigationService.CurrentEvent.Cells[_indexDictionary[itemNum]].GetDefaultTitle(),
                    Index = _indexDictionary[itemNum],
                    OptionItems = CurrentEvent.ItemsDefinitions.FirstOrDefault(x => x.ItemNumber == (int)itemNum)?.Choices ?? new System.Collections.Generic.List<ChoiceDefinition>()
                });
        }

        public EventItemChangeViewModel CurrentEvent { get; set; }

        public ItemEntryType EntryType { get; set; }

        public ItemValueType ValueType { get; set; }

        /// <summary>
        /// Exposes the same dictionary instance that handlers read, so changes made through it
        /// affect later handler runs.
        /// </summary>
        public IDictionary<StandardItemNumber, int> IndexDictionary { get => _indexDictionary; }

        /// <summary>
        /// Behaves differently depending on where the event entry started. Opened from a cow card,
        /// it closes the add-event screen and flags a return to the card. Otherwise it opens the
        /// cow card from local data with cow navigation disabled and the scanner state kept.
        /// </summary>
        private async void ShowCowCardCommandExecuteAsync()
        {
            if (!_navigationService.AddEventFromCowcard)
            {
                await UpdateCurrentCowAsync();
                _navigationService.DisableCowNavigation = true;
                _navigationService.RetainScannerStatus = true;
                _navigationService.FromEvents = true;
                _navigationService.DataSourceCowcard = DataSourceType.Local;
                await _navigationService.Navigation.Navigate<CowCardViewModel>();
            }
            else
            {
                // The flag is set before Close so the flow that handles the close can tell it
                // should return to the cow card.
                _navigationService.BackToTheCowcard = true;
                await _navigationService.Navigation.Close(_navigationService.AddEventViewModelInstance);
            }
        }
        /// <summary>
        /// Opens the edit dialog only when the item's own definition has entry type Prompt. Other
        /// definitions fall through the switch and nothing opens. The value type passed in may
        /// already be the Text fallback chosen by GetActionByItemType.
        /// </summary>
        private async void SelectPromptCommandExecuteAsync(StandardItemNumber itemNum, ItemEntryType entryType, ItemValueType valueType)
        {
            _navigationService.CurrentEvent = CurrentEvent;
            var item = CurrentEvent.ItemsDefinitions.FirstOrDefault(x => x.ItemNumber == (int)itemNum);
            await UpdateCurrentCowAsync();
            switch (item.EntryType)
            {
                case ItemEntryType.Prompt:
                    {
                        // Prefills the dialog with the item's current value as a string, or with
                        // an empty string if the event has no item for this number yet.
                        var value = CurrentEvent.Items.FirstOrDefault(x => x.ItemNumber == (int)itemNum) != null ? CurrentEvent.Items.First(i => i.ItemNumber == (int)itemNum).Value.ToString() : string.Empty;

                        // The title format receives the cell title and the cow's display id.
                        // PrimaryAction is the Close button and SecondaryAction is OK.
                        var dialogParameters = new DialogInputParameters()
                        {
                            CurrentEvent = CurrentEvent,
                            Title = string.Format(LocalizedResources.Dialog_Entry_Title, _navigationService.CurrentEvent.Cells[_indexDictionary[itemNum]].GetDefaultTitle(), CurrentEvent.DisplayIdentityNumber),
                            PrimaryActionText = LocalizedResources.Misc_Close.ToUpper(),
                            SecondaryActionText = LocalizedResources.Misc_Ok.ToUpper(),
                            ItemIndex = _indexDictionary[itemNum],
                            ItemNumber = itemNum,
                            ValueType = valueType,
                            EntryType = entryType,
                            Constraint = item.Constraints,
                            Description = value

                        };
                        // Awaits the dialog's user action and compares it with PrimaryAction,
                        // which this dialog labels Close.
                        var editConfirmed = await _navigationService.Navigation.Navigate<EditEntryDialogViewModel, DialogInputParameters, EditEntryDialogViewModel.UserAction>(dialogParameters)
                            == EditEntryDialogViewModel.UserAction.PrimaryAction;
                        break;
                    }
            }

        }

        /// <summary>
        /// Reloads the event's cow within the current dairy and wraps it as the navigation
        /// service's current cow. Every handler except the protocol check relies on this running
        /// before it navigates.
        /// </summary>
        private async System.Threading.Tasks.Task UpdateCurrentCowAsync()
        {
            var cow = await _herdService.FetchCowAsync(_navigationService.CurrentDairy.Model.Id, CurrentEvent.DairyCowId);
            // When the cow is not found, the previous CurrentCow stays in place rather than being
            // cleared.
            if (cow == null) return;
            _navigationService.CurrentCow = new CowViewModel(cow, _herdService);
        }
    }
}
