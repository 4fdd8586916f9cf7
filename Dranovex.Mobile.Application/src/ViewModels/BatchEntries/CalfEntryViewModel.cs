/*
 * Drives a screen for entering one calf's outcome inside a batch event: the user picks a status
 * and a gender, may flag the calf as unknown, and fills in per-calf items such as an ID. Prepare
 * reads the event choice passed in navigation and either rebuilds the screen from the
 * CalfChangeData already stored in the current event's cell or starts a fresh list whose first row
 * is the calf ID. Selecting a row routes to a prompt, date picker, picklist, sire search or pen
 * list depending on the item's entry type, and the row is also shared through
 * NavigationService.CurrentCalfEntry. Saving turns the selections into an ItemChangeData wrapping
 * a CalfChangeData, records it through the batch entry service, replaces any earlier change with
 * the same item number in the current event, updates the cell's title and value, and closes the
 * screen. Status, gender and the unknown switch together decide whether the item list is shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using Xamarin.Essentials;
using WorklistType = Dranovex.Mobile.Data.Entities.WorklistType;
using ItemConstraints = Dranovex.Mobile.Data.Entities.ItemConstraints;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    /// <summary>
    /// Prepare expects an EventChoiceSelection whose Value is a CalfValueEntryDefinition and whose
    /// Index addresses a cell of NavigationService.CurrentEvent; the cell index is reused by every
    /// save path to write the title and value back.
    /// </summary>
    public class CalfEntryViewModel : BaseViewModel<object>
    {
        private readonly IBatchEntryService _batchEntryService;
        private readonly IHerdService _herdService;
        private readonly IEventRuleParams _eventRuleParams;
        private readonly IEventRulesHelper _eventRulesHelper;
        private readonly INetworkHelper _networkHelper;

        /// <summary>
        /// Becomes true on the first gender tap, or when PopulateCalfChange restores a gender;
        /// UpdateItemListVisbility needs it and the status flag below before the item list can
        /// show.
        /// </summary>
        private bool _genderALreadySelected;
        /// <summary>
        /// Becomes true on the first status tap; when restoring, PopulateCalfChange sets it only
        /// for an Alive record, not for Dead or Sold ones.
        /// </summary>
        private bool _statusALreadySelected;
        /// <summary>
        /// Null until a gender is tapped or restored; GetItemChange returns null while either this
        /// or the status selection is null, which leads to the empty-fields warning.
        /// </summary>
        private GenderOptions? _genderSelection;
        private StatusOptions? _statusSelection;
        private bool _showItemList;
        /// <summary>
        /// Backing field for UnKnownSwitchChecked; when true, saving writes the no-information
        /// record instead of building one from the rows.
        /// </summary>
        private bool _unKnownSwitchSwitchChecked;

        private bool _aliveChecked;
        /// <summary>
        /// True only while ShowEventEntryWarning is awaiting its dialog.
        /// </summary>
        private bool _modalDisplayed = false;

        public CalfEntryViewModel(IMorpheusNavigationService navigationService,
                                  IBatchEntryService batchEntryService,
                                  IHerdService herdService,
                                  INetworkHelper networkHelper,
                                  IEventRuleParams eventRuleParams,
                                  IEventRulesHelper eventRulesHelper)
        {
            NavigationService = navigationService;
            _herdService = herdService;
            _networkHelper = networkHelper;

            // Don't retain the Scanner in "not scanning" status.
            NavigationService.RetainScannerStatus = false;

            _eventRuleParams = eventRuleParams;
            _eventRulesHelper = eventRulesHelper;

            _batchEntryService = batchEntryService;
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            SaveChangesCommand = new MvxAsyncCommand(SaveChangesCommandAsync);
            SelectItemCommand = new MvxAsyncCommand<CalfItemViewModel>(SelectItemCommandAsync);
            // Gender and status taps are plain synchronous commands; each row built below receives
            // a reference to them so a tap on a row calls back into this view model.
            SelectGenderItemCommand = new MvxCommand<CalfGenderItemViewModel>(SelectGenderCommandAsync);
            SelectStatusItemCommand = new MvxCommand<CalfStatusItemViewModel>(SelectStatusCommandAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);

            StatusItems = new ObservableCollection<CalfStatusItemViewModel>();
            GenderItems = new ObservableCollection<CalfGenderItemViewModel>();
            // One row is added per GenderOptions and per StatusOptions value, in enum order and
            // all unselected; PopulateCalfChange later finds rows with First, so every value it
            // looks up must exist in these enums.
            Items = new MorpheusObservableCollection<CalfItemViewModel>();

            // Gender List
            Enum.GetValues(typeof(GenderOptions)).OfType<GenderOptions>().ToList().ForEach(gender => GenderItems.Add(new CalfGenderItemViewModel(gender)
            {
                Selected = false,
                SelectItemCommand = SelectGenderItemCommand
            }));

            // Status List
            Enum.GetValues(typeof(StatusOptions)).OfType<StatusOptions>().ToList().ForEach(setting => StatusItems.Add(new CalfStatusItemViewModel(setting)
            {
                Selected = false,
                SelectItemCommand = SelectStatusItemCommand
            }));
        }

        #region IMvxViewModel

        /// <summary>
        /// Builds the rows once per navigation: from the stored calf data when the cell already
        /// holds one, otherwise blank rows for a new entry.
        /// </summary>
        public override void Prepare(object parameter)
        {
            CalfDefinition = parameter as EventChoiceSelection;
            CalfValueEntryDefinitions = CalfDefinition.Value as CalfValueEntryDefinition;
            Title = CalfDefinition.Title;
            // The cell value is read with 'as', so a cell holding anything other than
            // CalfChangeData is treated like an empty cell and gets blank rows.
            CurrentCalfChangeData = NavigationService.CurrentEvent.Cells[CalfDefinition.Index].Value as CalfChangeData;

            if (CurrentCalfChangeData != null)
            {
                PopulateCalfChange();
            }
            else
            {
                // The calf ID row always comes first: an integer prompt with item number 1,
                // default 0 and the full int range, followed by one row per configured item in
                // definition order.
                var itemChangeList = new List<CalfItemViewModel>
                {
                    new CalfItemViewModel
                    {
                        Label = LocalizedResources.Calf_ID,
                        ItemDefinition = new ItemEntryDefinition
                        {
                            ValueType = ItemValueType.Integer,
                            EntryType = ItemEntryType.Prompt,
                            ItemName = LocalizedResources.Calf_ID,
                            ItemNumber = 1,
                            Constraints = new ItemConstraints
                            {
                                DefaultValue = 0,
                                MaximumValue = int.MaxValue,
                                MinimumValue = int.MinValue
                            }
                        }
                    }
                };

                // With no configured items the list holds only the ID row.
                if (CalfValueEntryDefinitions?.Items != null)
                {
                    foreach (ItemEntryDefinition item in CalfValueEntryDefinitions.Items)
                    {
                        itemChangeList.Add(new CalfItemViewModel { Label = item.ItemName, ItemDefinition = item });
                    }
                }

                // ReplaceWith swaps the whole collection content so the bound list refreshes once.
                Items.ReplaceWith(itemChangeList);
            }
        }

        #endregion

        #region IMvxNavigationAware

        public override void ViewAppearing()
        {
            base.ViewAppearing();
        }

        #endregion

        #region IMvxViewModelResult

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
        }

        #endregion

        #region @interface

        /// <summary>
        /// Set only through UpdateItemListVisbility; the setter raises change notification on every
        /// assignment, even when the value does not change.
        /// </summary>
        public bool ShowItemList
        {
            get => _showItemList;
            set
            {
                _showItemList = value;
                RaisePropertyChanged(() => ShowItemList);
            }
        }

        /// <summary>
        /// Re-evaluates list visibility on every change, so turning the switch on hides the item
        /// list at once.
        /// </summary>
        public bool UnKnownSwitchChecked
        {
            get => _unKnownSwitchSwitchChecked;
            set
            {
                _unKnownSwitchSwitchChecked = value;
                RaisePropertyChanged(() => UnKnownSwitchChecked);
                UpdateItemListVisbility();
            }
        }

        public bool AliveChecked
        {
            get => _aliveChecked;
            set
            {
                _aliveChecked = value;
                RaisePropertyChanged(() => AliveChecked);
            }
        }

        public IMvxAsyncCommand BackCommand { get; }
        public IMvxAsyncCommand SaveChangesCommand { get; }
        public IMvxAsyncCommand<CalfItemViewModel> SelectItemCommand { get; }

        public IMvxCommand<CalfStatusItemViewModel> SelectStatusItemCommand { get; }

        public ICommand GoToHelpDocumentationCommand { get; }

        public ObservableCollection<CalfStatusItemViewModel> StatusItems { get; private set; }
        public ObservableCollection<CalfGenderItemViewModel> GenderItems { get; private set; }
        public MvxObservableCollection<CalfItemViewModel> Items { get; private set; }

        public IMvxCommand<CalfGenderItemViewModel> SelectGenderItemCommand { get; }
        public EventChoiceSelection CalfDefinition { get; private set; }
        public CalfValueEntryDefinition CalfValueEntryDefinitions { get; private set; }
        /// <summary>
        /// Assigned by GetItemChange to the row whose item number equals StandardItemNumber.ID;
        /// SaveCalfChange reads it after that call for the save condition and the cell title.
        /// </summary>
        public CalfItemViewModel ItemID { get; private set; }

        /// <summary>
        /// Plain property without change notification; it is set in Prepare before the view binds.
        /// </summary>
        public string Title { get; set; }

        public CalfChangeData CurrentCalfChangeData { get; private set; }

        #endregion

        #region Event functions

        /// <summary>
        /// Shows the rule-result dialog and returns true only when the user picks the primary
        /// action; the flag is raised around the await so it reflects an open dialog.
        /// </summary>
        private async Task<bool> ShowEventEntryWarning(EventChangeResult ruleResult)
        {
            _modalDisplayed = true;
            var dialogParameters = new EventSanityCheckDialogParameters(ruleResult, NavigationService, _eventRulesHelper);

            bool result = await NavigationService.Navigation
                                           .Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters)
                  == MorpheusDialogViewModel.UserAction.PrimaryAction;

            _modalDisplayed = false;
            return result;
        }

        /// <summary>
        /// The unknown state is stored as IsSold, IsDead and IsMale all true, as SaveCalfChange
        /// writes it, so only that exact combination turns the switch back on. Example: IsDead
        /// true, IsSold false, IsMale false with no items gives switch off, Dead and Female
        /// selected, list hidden and blank rows.
        /// </summary>
        private void PopulateCalfChange()
        {
            UnKnownSwitchChecked = CurrentCalfChangeData.IsSold && CurrentCalfChangeData.IsDead && CurrentCalfChangeData.IsMale;

            // Dead and Sold are checked separately; a record with both set but IsMale false marks
            // both rows and ends with AliveAndSold because that check runs second.
            if (CurrentCalfChangeData.IsDead && !UnKnownSwitchChecked)
            {
                StatusItems.First(x => x.Setting == StatusOptions.Dead).Selected = true;
                _statusSelection = StatusOptions.Dead;
            }

            if (CurrentCalfChangeData.IsSold && !UnKnownSwitchChecked)
            {
                StatusItems.First(x => x.Setting == StatusOptions.AliveAndSold).Selected = true;
                _statusSelection = StatusOptions.AliveAndSold;
            }

            // Stored items or a cow number imply Alive; running after the Dead and Sold checks,
            // this overwrites the selection, and it is the only restore branch that sets the
            // status flag.
            if (CurrentCalfChangeData.Items?.Count > 0 || CurrentCalfChangeData.CowNumber != null)
            {
                _statusALreadySelected = true;
                StatusItems.First(x => x.Setting == StatusOptions.Alive).Selected = true;
                _statusSelection = StatusOptions.Alive;
            }

            // Gender is restored only when the switch is off and the record carries some content;
            // IsMale false alone on an empty record selects no gender row.
            if (UnKnownSwitchChecked == false && CurrentCalfChangeData.IsMale && (CurrentCalfChangeData.IsDead || CurrentCalfChangeData.IsSold || CurrentCalfChangeData.Items?.Count > 0
                || CurrentCalfChangeData.CowNumber != null))
            {
                GenderItems.First(x => x.Setting == GenderOptions.Male).Selected = true;
                _genderSelection = GenderOptions.Male;
                _genderALreadySelected = true;
            }
            else if (UnKnownSwitchChecked == false && CurrentCalfChangeData.IsMale == false
                && (CurrentCalfChangeData.IsDead || CurrentCalfChangeData.IsSold || CurrentCalfChangeData.Items?.Count > 0 || CurrentCalfChangeData.CowNumber != null))
            {
                GenderItems.First(x => x.Setting == GenderOptions.Female).Selected = true;
                _genderSelection = GenderOptions.Female;
                _genderALreadySelected = true;
            }

            // The explicit notification is followed by UpdateItemListVisbility, which assigns and
            // notifies again with the recomputed value.
            RaisePropertyChanged(() => ShowItemList);
            UpdateItemListVisbility();

            // Only a known, living, unsold calf has values to restore; every other record gets the
            // same blank rows as a new entry.
            if (UnKnownSwitchChecked == false && CurrentCalfChangeData.IsDead == false && CurrentCalfChangeData.IsSold == false)
            {
                var itemChangeList = new List<CalfItemViewModel>
                {
                    new CalfItemViewModel
                    {
                        // The ID row carries the stored cow number both as Value and as its string
                        // form for display.
                        Value = CurrentCalfChangeData.CowNumber,
                        DisplayValue = CurrentCalfChangeData.CowNumber.ToString(),
                        Label = LocalizedResources.Calf_ID,
                        ItemDefinition = new ItemEntryDefinition
                        {
                            ValueType = ItemValueType.Integer,
                            EntryType = ItemEntryType.Prompt,
                            ItemName = LocalizedResources.Calf_ID,
                            ItemNumber = 1,
                            Constraints = new ItemConstraints
                            {
                                DefaultValue = 0,
                                MaximumValue = int.MaxValue,
                                MinimumValue = int.MinValue
                            }
                        }
                    }
                };

                // As in the branch below, CalfValueEntryDefinitions.Items is null-checked
                // here.
                if (CalfValueEntryDefinitions?.Items != null)
                foreach (var calfItemDefinition in CalfValueEntryDefinitions.Items)
                {
                    string displayValue = string.Empty;

                    // Stored values are matched to configured items by ItemNumber; an item without
                    // a stored value gets an empty display and no Value.
                    var itemChange = CurrentCalfChangeData.Items?.FirstOrDefault(x => x.ItemNumber == calfItemDefinition.ItemNumber);

                    if (itemChange != null)
                    {
                        if (itemChange.ValueType == ItemValueType.DateTime)
                        {
                            // Date values are parsed from their string form with DateTime.Parse
                            // under the current culture and redisplayed in
                            // UserViewModel.ShortDateFormat.
                            displayValue = DateTime.Parse(itemChange.Value?.ToString()).ToString(UserViewModel.ShortDateFormat);
                        }
                        else
                        {
                            displayValue = itemChange.Value.ToString();
                        }

                        // Value keeps the stored object untouched; DisplayValue only drives the
                        // row text and the prompt dialog's pre-filled Description.
                        itemChangeList.Add(new CalfItemViewModel { Label = calfItemDefinition.ItemName, DisplayValue = displayValue, Value = itemChange.Value, ItemDefinition = calfItemDefinition });
                    }
                    else
                    {
                        itemChangeList.Add(new CalfItemViewModel { Label = calfItemDefinition.ItemName, DisplayValue = string.Empty, ItemDefinition = calfItemDefinition });
                    }
                }

                // The restored rows replace the list in one step, in the same order as the
                // configured definitions after the ID row.
                Items.ReplaceWith(itemChangeList);
            }
            else
            {
                // Dead, sold and unknown records carry no items, so these rows start blank as on a
                // new entry.
                var itemChangeList = new List<CalfItemViewModel>
                {
                    new CalfItemViewModel
                    {
                        Label = LocalizedResources.Calf_ID,
                        ItemDefinition = new ItemEntryDefinition
                        {
                            ValueType = ItemValueType.Integer,
                            EntryType = ItemEntryType.Prompt,
                            ItemName = LocalizedResources.Calf_ID,
                            ItemNumber = 1,
                            Constraints = new ItemConstraints
                            {
                                DefaultValue = 0,
                                MaximumValue = int.MaxValue,
                                MinimumValue = int.MinValue
                            }
                        }
                    }
                };

                if (CalfValueEntryDefinitions?.Items != null)
                {
                    foreach (ItemEntryDefinition item in CalfValueEntryDefinitions.Items)
                    {
                        itemChangeList.Add(new CalfItemViewModel { Label = item.ItemName, ItemDefinition = item });
                    }
                }

                Items.ReplaceWith(itemChangeList);
            }
        }

        /// <summary>
        /// Leaves without writing anything to the current event.
        /// </summary>
        private async Task BackCommandExecuteAsync()
        {
            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// SaveCalfChange is async void and not awaited, so this command's task completes when
        /// SaveCalfChange reaches its first await rather than after the save and close.
        /// </summary>
        private async Task SaveChangesCommandAsync()
        {
            SaveCalfChange();
        }

        /// <summary>
        /// Returns early when CheckConnection reports no connection; otherwise opens the configured
        /// help URL in the system-preferred browser.
        /// </summary>
        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            if (!_networkHelper.CheckConnection(true))
                return;

            await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation), BrowserLaunchMode.SystemPreferred);
        }

        #endregion

        #region Item selection

        /// <summary>
        /// The first tap sets the already-selected flag; every tap overwrites the selection and
        /// re-evaluates visibility. Example: tapping Alive after a gender has been chosen shows the
        /// list unless the unknown switch is on.
        /// </summary>
        private void SelectStatusCommandAsync(CalfStatusItemViewModel vm)
        {
            if (!_statusALreadySelected)
                _statusALreadySelected = true;

            _statusSelection = vm.Setting;

            UpdateItemListVisbility();
        }

        /// <summary>
        /// Mirrors the status handler for gender; a gender tap can reveal the list when Alive was
        /// already picked.
        /// </summary>
        private void SelectGenderCommandAsync(CalfGenderItemViewModel vm)
        {
            if (!_genderALreadySelected)
                _genderALreadySelected = true;

            _genderSelection = vm.Setting;

            UpdateItemListVisbility();
        }

        /// <summary>
        /// The row is stored on the navigation service before dispatch so it is shared with
        /// whichever screen opens next. Prompt rows go to the date picker for DateTime values and
        /// to the text prompt otherwise; list, lookup and switch types go to the picklist; Sire and
        /// Pen have their own screens; any other type uses the text prompt. The handlers are async
        /// void and not awaited, so this task finishes before their navigation completes.
        /// </summary>
        private async Task SelectItemCommandAsync(CalfItemViewModel calfItem)
        {
            NavigationService.CurrentCalfEntry = calfItem;

            switch (calfItem.ItemDefinition.EntryType)
            {
                case ItemEntryType.Prompt:
                    {
                        switch (calfItem.ItemDefinition.ValueType)
                        {
                            case ItemValueType.DateTime:
                                {
                                    DatePromptCommand(calfItem);
                                    break;
                                }

                            default:
                                {
                                    SelectPromptCommandExecuteAsync(calfItem);

                                    break;
                                }
                        }

                        break;
                    }

                case ItemEntryType.List:
                case ItemEntryType.Lookup:
                case ItemEntryType.SwitchTrue:
                case ItemEntryType.SwitchFalse:
                    {
                        SelectPicklistCommandExecuteAsync(calfItem);
                        break;
                    }

                case ItemEntryType.Sire:
                    {
                        SelectSireCommandExecuteAsync(calfItem);
                        break;
                    }

                case ItemEntryType.Pen:
                    {
                        SelectPenCommandExecuteAsync(calfItem);
                        break;
                    }

                default:
                    {
                        SelectPromptCommandExecuteAsync(calfItem);
                        break;
                    }
            }
        }

        /// <summary>
        /// The picklist receives the row plus its definition's choices, or an empty list when the
        /// definition has none; the item number is cast to StandardItemNumber.
        /// </summary>
        private async void SelectPicklistCommandExecuteAsync(CalfItemViewModel calfItem)
        {
            await NavigationService.Navigation
                                   .Navigate<EventOptionsViewModel, EventChoiceSelection>(new EventChoiceSelection
                                   {
                                       CalfItem = calfItem,
                                       Type = calfItem.ItemDefinition.EntryType,
                                       ItemNumber = (StandardItemNumber)calfItem.ItemDefinition?.ItemNumber,
                                       ValueType = calfItem.ItemDefinition.ValueType,
                                       Title = calfItem.ItemDefinition?.ItemName,
                                       OptionItems = calfItem.ItemDefinition?.Choices ?? new List<ChoiceDefinition>()
                                   });
        }

        /// <summary>
        /// The sire search receives the row itself as its navigation parameter.
        /// </summary>
        private async void SelectSireCommandExecuteAsync(CalfItemViewModel calfItem)
        {
            await NavigationService.Navigation.Navigate<SireSearchViewModel, object>(calfItem);
        }

        /// <summary>
        /// Passes the item's constraints to the date picker; the navigation task is started and not
        /// awaited.
        /// </summary>
        private void DatePromptCommand(CalfItemViewModel calfItem)
        {
            NavigationService.Navigation.Navigate<DatePickerViewModel, EventChoiceSelection>(new EventChoiceSelection
            {
                CalfItem = calfItem,
                Type = calfItem.ItemDefinition.EntryType,
                ItemNumber = (StandardItemNumber)calfItem.ItemDefinition.ItemNumber,
                ValueType = calfItem.ItemDefinition.ValueType,
                Constraint = calfItem.ItemDefinition.Constraints,
                ItemName = calfItem.ItemDefinition.ItemName,
                Title = calfItem.ItemDefinition.ItemName,
            });
        }

        /// <summary>
        /// Pen choices come from the batch entry service, each with the pen number as value and its
        /// string form as label; the type is forced to Pen and the value type to Integer regardless
        /// of the row's definition.
        /// </summary>
        private async void SelectPenCommandExecuteAsync(CalfItemViewModel calfItem)
        {
            var pens = _batchEntryService.GetPens()
                                         .Select(p => new ChoiceDefinition { Value = p.PenNumber, Label = p.PenNumber.ToString() }).ToList();

            await NavigationService.Navigation
                                   .Navigate<EventOptionsViewModel, EventChoiceSelection>(new EventChoiceSelection
                                   {
                                       CalfItem = calfItem,
                                       Type = ItemEntryType.Pen,
                                       ItemNumber = StandardItemNumber.PEN,
                                       ValueType = ItemValueType.Integer,
                                       Title = calfItem.ItemDefinition.ItemName,
                                       OptionItems = pens ?? new List<ChoiceDefinition>()
                                   });
        }

        /// <summary>
        /// Opens the edit dialog with Close as the primary text and Ok as the secondary, pre-filled
        /// with the row's current display value and bounded by the definition's constraints; after
        /// the dialog closes, only the comparison with the primary action is made here.
        /// </summary>
        private async void SelectPromptCommandExecuteAsync(CalfItemViewModel calfItem)
        {
            var dialogParameters = new DialogInputParameters
            {
                CalfItem = calfItem,
                Title = calfItem.ItemDefinition.ItemName,
                PrimaryActionText = LocalizedResources.Misc_Close.ToUpper(),
                SecondaryActionText = LocalizedResources.Misc_Ok.ToUpper(),
                ItemNumber = (StandardItemNumber)calfItem.ItemDefinition.ItemNumber,
                ValueType = calfItem.ItemDefinition.ValueType,
                EntryType = calfItem.ItemDefinition.EntryType,
                Constraint = calfItem.ItemDefinition.Constraints,
                Description = calfItem.DisplayValue ?? string.Empty
            };

            bool editConfirmed = await
                                   NavigationService.Navigation
                                                    .Navigate<EditEntryDialogViewModel, DialogInputParameters, EditEntryDialogViewModel.UserAction>(dialogParameters)
                  == EditEntryDialogViewModel.UserAction.PrimaryAction;
        }

        #endregion

        /// <summary>
        /// Example: status Alive, both already-selected flags true and the switch off shows the
        /// list; Dead or AliveAndSold, a missing tap, or the switch on hides it.
        /// </summary>
        private void UpdateItemListVisbility()
        {
            ShowItemList = _statusSelection is StatusOptions.Alive
                        && _statusALreadySelected
                        && _genderALreadySelected
                        && !UnKnownSwitchChecked;
        }

        /// <summary>
        /// Create an itemchange based off the current items available to the current Calf Change being performed.
        /// </summary>
        /// <returns>The item change.</returns>
        private ItemChangeData GetItemChange()
        {
            // Locates the ID row by comparing each definition's item number with
            // StandardItemNumber.ID; every row's ItemDefinition must be non-null for this and the
            // next query.
            ItemID = Items.FirstOrDefault(x => x.ItemDefinition.ItemNumber == (int)StandardItemNumber.ID);

            // True when at least one required row still has no Value; the check below applies it
            // only to an Alive calf, and it reads Constraints on every row.
            bool canSaveCalfChange = Items.Any(x => x.ItemDefinition.Constraints.IsRequired && x.Value == null);

            // Returns null when status or gender is missing, when an Alive calf lacks an ID value
            // or a required item, or when the unknown switch is on; Dead and sold calves pass
            // without an ID.
            if (_statusSelection == null || _genderSelection == null ||
               ((ItemID == null || ItemID.Value == null || canSaveCalfChange) && _statusSelection == StatusOptions.Alive) || UnKnownSwitchChecked)
            {
                return null;
            }
            else
            {
                var list = new List<ItemChangeData>();
                foreach (CalfItemViewModel calfItem in Items)
                {
                    // The ID row is skipped because it becomes CowNumber; rows without a value are
                    // left out of the item list.
                    if (calfItem?.ItemDefinition?.ItemNumber == (int)StandardItemNumber.ID || calfItem.Value == null)
                        continue;

                    var itemChangeEntryValue = new ItemChangeData
                    {
                        ItemNumber = calfItem.ItemDefinition.ItemNumber,
                        EntryType = calfItem.ItemDefinition.EntryType,
                        ValueType = calfItem.ItemDefinition.ValueType
                    };

                    switch (calfItem.ItemDefinition.ValueType)
                    {
                        case ItemValueType.Integer:
                            {
                                // Integer and Decimal values are parsed from their string form
                                // under the current culture, e.g. "12" becomes 12; an empty string
                                // leaves Value unset but the item is still added.
                                if (!string.IsNullOrEmpty(calfItem.Value.ToString()))
                                    itemChangeEntryValue.Value = int.Parse(calfItem.Value.ToString());
                                break;
                            }

                        case ItemValueType.Decimal:
                            {
                                if (!string.IsNullOrEmpty(calfItem.Value.ToString()))
                                    itemChangeEntryValue.Value = decimal.Parse(calfItem.Value.ToString());
                                break;
                            }

                        default:
                            {
                                itemChangeEntryValue.Value = calfItem.Value;
                                break;
                            }
                    }

                    list.Add(itemChangeEntryValue);
                }

                // Items are attached only for an Alive calf with at least one filled row;
                // otherwise Items is null. Example: a dead female gives IsDead true, IsMale false,
                // IsSold false and Items null.
                var calfChange = new CalfChangeData
                {
                    IsDead = _statusSelection == StatusOptions.Dead,
                    IsMale = _genderSelection == GenderOptions.Male,
                    IsSold = _statusSelection == StatusOptions.AliveAndSold,
                    Items = list.Count > 0 && _statusSelection == StatusOptions.Alive ? list : null,
                };

                // CowNumber is parsed from the ID row's string form and is set only for an Alive
                // calf.
                if (ItemID.Value != null && _statusSelection == StatusOptions.Alive)
                    calfChange.CowNumber = int.Parse(ItemID.Value?.ToString());

                // The wrapper takes the calf cell's own item number, entry type and value type
                // from CalfDefinition, so it replaces any earlier change for the same cell.
                return new ItemChangeData { ItemNumber = (int)CalfDefinition.ItemNumber, EntryType = CalfDefinition.Type, ValueType = CalfDefinition.ValueType, Value = calfChange };
            }
        }

        /// <summary>
        /// Has two paths: the unknown switch writes a fixed no-information record, otherwise the
        /// record is built from the selections and rows, and incomplete input shows a warning
        /// instead of saving.
        /// </summary>
        private async void SaveCalfChange()
        {
            if (UnKnownSwitchChecked)
            {
                // All three flags set together, with NoInformation on the wrapper, is the
                // combination PopulateCalfChange reads back as the unknown switch.
                var calfChange = new CalfChangeData { IsDead = true, IsMale = true, IsSold = true, Items = null };
                var itemNoInformation = new ItemChangeData
                {
                    ItemNumber = (int)CalfDefinition.ItemNumber,
                    EntryType = CalfDefinition.Type,
                    ValueType = CalfDefinition.ValueType,
                    Value = calfChange,
                    NoInformation = true
                };

                // The service call runs first in every case; the event is also updated for
                // single-barcode, local-herd and treatment lists or when the event comes from the
                // cow card, even if the service returns false. Otherwise the cell stays as it was
                // and the screen still closes.
                if (_batchEntryService.AddEventItemChange(NavigationService.CurrentEvent.DairyCowId, NavigationService.CurrentEvent.EventCode, NavigationService.CurrentDairySummary.Id, NavigationService.CurrentUser.User.Id, itemNoInformation)
                    || NavigationService?.CurrentList?.ListType == WorklistType.SingleBarcode
                    || NavigationService?.CurrentList?.ListType == WorklistType.LocalHerd
                    || NavigationService?.CurrentList?.ListType == WorklistType.Treatment
                    || NavigationService.AddEventFromCowcard)
                {
                    // The cell title becomes the localized unknown label instead of an ID or
                    // status.
                    NavigationService.CurrentEvent.Cells[CalfDefinition.Index].Title = LocalizedResources.Calf_Entry_Unknown;
                    // The cell value is cleared and then set again only once the change is accepted,
                    // so a rejected save leaves the cell as it was.
                    NavigationService.CurrentEvent.Cells[CalfDefinition.Index].Value = null;

                    EventItemChangeViewModel currentEvent = NavigationService.CurrentEvent;
                    ItemChangeData itemChange = currentEvent?.Items?.FirstOrDefault(x => x.ItemNumber == itemNoInformation.ItemNumber);

                    // An earlier change with the same item number is removed before adding, so
                    // saving twice does not leave two calf changes for this cell.
                    if (itemChange != null)
                        NavigationService.CurrentEvent.Items.Remove(itemChange);
                    NavigationService.CurrentEvent.Items.Add(itemNoInformation);
                    NavigationService.CurrentEvent.Cells[CalfDefinition.Index].Value = calfChange;

                    itemChange = null;
                }

                // Closes whether or not the change was applied.
                await NavigationService.Navigation.Close(this);
            }
            else
            {
                // A null result means incomplete input, which falls through to the warning dialog
                // below.
                var itemChange = GetItemChange();

                if (itemChange != null)
                {
                    try
                    {
                        // Unlike the unknown path, an ItemID row is required unless the event
                        // comes from the cow card; when ItemID is null the service call is skipped
                        // by short-circuit. If the whole condition is false, nothing is written,
                        // no warning shows and the screen stays open.
                        if ((ItemID != null &&
                           (_batchEntryService.AddEventItemChange(NavigationService.CurrentEvent.DairyCowId, NavigationService.CurrentEvent.EventCode, NavigationService.CurrentDairySummary.Id, NavigationService.CurrentUser.User.Id,
                              itemChange) || NavigationService?.CurrentList?.ListType == WorklistType.SingleBarcode || NavigationService?.CurrentList?.ListType == WorklistType.LocalHerd || NavigationService?.CurrentList?.ListType == WorklistType.Treatment)) || NavigationService.AddEventFromCowcard)
                        {
                            EventItemChangeViewModel currentEvent = NavigationService.CurrentEvent;
                            ItemChangeData itemChangess = currentEvent?.Items?.FirstOrDefault(x => x.ItemNumber == itemChange.ItemNumber);

                            if (itemChangess != null)
                                NavigationService.CurrentEvent.Items.Remove(itemChangess);

                            NavigationService.CurrentEvent.Items.Add(itemChange);

                            var calfChange = itemChange.Value as CalfChangeData;

                            // The title shows the sold or dead label, else the calf ID. Example:
                            // an Alive calf with ID 1234 shows "1234" in the cell.
                            if (calfChange.IsSold)
                                NavigationService.CurrentEvent.Cells[CalfDefinition.Index].Title = LocalizedResources.Calf_Entry_Status_AliveAndSold;
                            else if (calfChange.IsDead)
                                NavigationService.CurrentEvent.Cells[CalfDefinition.Index].Title = LocalizedResources.Calf_Entry_Status_Dead;
                            else
                                NavigationService.CurrentEvent.Cells[CalfDefinition.Index].Title = ItemID.Value.ToString();

                            NavigationService.CurrentEvent.Cells[CalfDefinition.Index].Value = calfChange;

                            // The screen closes only after the event's item and cell have been
                            // updated.
                            await NavigationService.Navigation.Close(this);
                            itemChangess = null;
                            calfChange = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the service or the event update is logged with
                        // context from the navigation service, and the screen stays open.
                        NavigationService.FirebaseTracker.LogException(ex, NavigationService.GetExceptionInfo());
                    }

                    // Returning here keeps the empty-fields warning for the case where no change
                    // could be built.
                    return;
                }

                ShowWarningEmptyFields();
            }
        }

        /// <summary>
        /// Shows a dialog with only an Ok button, preferred as the secondary action, telling the
        /// user more calf information is required; the screen stays open for further edits.
        /// </summary>
        private async void ShowWarningEmptyFields()
        {
            var dialogParams = new MorpheusDialogParameters
            {
                Title = LocalizedResources.Calf_More_Info_Require_Title,
                Description = LocalizedResources.Calf_More_Info_Required_Description,
                SecondaryActionText = LocalizedResources.Misc_Ok,
                PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction
            };

            bool value = await NavigationService.Navigation
                                   .Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParams)
                  == MorpheusDialogViewModel.UserAction.SecondaryAction;
        }
    }
}
