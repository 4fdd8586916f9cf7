/*
 * Lets the user set a cow's conception date, either by typing a number of days ago into an option
 * row or by picking one of the cow's earlier BRED events. Prepare must run first, because
 * CDatDefinition supplies the cell indices and item number that every later step uses. Two modes
 * share the navigation service as their state. When CurrentItemEntry is set, the choice is written
 * onto that item entry through SetCDat and SetSire. Otherwise it goes into the current event's
 * item changes and cells through SaveItemChange, which also sends it to the batch entry service.
 * Each successful choice closes this view model.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using Dranovex.Models.TimeZone;
using Dranovex.Mobile.Domain;
using Dranovex.Mobile.Application.ViewModels.Cohs.EditCowItem;
using NodaTime;
using Xamarin.Essentials;
using WorklistType = Dranovex.Mobile.Data.Entities.WorklistType;
using ItemConstraints = Dranovex.Mobile.Data.Entities.ItemConstraints;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class ConceptionDateViewModel : BaseViewModel<object>
    {
        private readonly IBatchEntryService _batchEntryService;
        private readonly IHerdService _herdService;
        private readonly INetworkHelper _networkHelper;
        private readonly IEventRuleParams _eventRuleParams;
        private readonly IEventRulesHelper _eventRulesHelper;
        private ulong _currentCowId;
        /// <summary>
        /// Becomes true just before the sanity-check dialog opens and returns to false after the
        /// dialog returns.
        /// </summary>
        private bool _modalDisplayed = false;

        public ConceptionDateViewModel(IMorpheusNavigationService navigationService,
                                       IBatchEntryService batchEntryService,
                                       IHerdService herdService,
                                       INetworkHelper networkHelper,
                                       IEventRuleParams eventRuleParams,
                                       IEventRulesHelper eventRulesHelper)
        {
            NavigationService = navigationService;
            // APIClientService and _herdService refer to the same herd service instance.
            APIClientService = _herdService = herdService;
            NavigationService.RetainScannerStatus = false;
            _networkHelper = networkHelper;
            _eventRuleParams = eventRuleParams;
            _eventRulesHelper = eventRulesHelper;

            _batchEntryService = batchEntryService;
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            SelectItemCommand = new MvxAsyncCommand<PrevBreedingItemViewModel>(SelectItemCommandAsync);
            SelectOptionItemCommand = new MvxAsyncCommand<CDatOptionItemViewModel>(SelectOptionItemCommandAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);

            Options = new ObservableCollection<CDatOptionItemViewModel>();
            Items = new MorpheusObservableCollection<PrevBreedingItemViewModel>();
            // Adds one option row for each CDatOptions value, in the order Enum.GetValues returns
            // them. PopulateCDatChange later fills in Options[0].
            Enum.GetValues(typeof(CDatOptions)).OfType<CDatOptions>().ToList().ForEach(options => Options.Add(new CDatOptionItemViewModel(options)));
            // NavigationService.CurrentCow must already be set when this view model is
            // constructed.
            CurrentDCC = NavigationService.CurrentCow.Cow.DaysCarriedCalf;
        }

        public IMvxAsyncCommand BackCommand { get; }

        public IMvxAsyncCommand<PrevBreedingItemViewModel> SelectItemCommand { get; }

        public IMvxCommand<CDatOptionItemViewModel> SelectOptionItemCommand { get; }

        public System.Windows.Input.ICommand GoToHelpDocumentationCommand { get; }

        public ObservableCollection<CDatOptionItemViewModel> Options { get; }

        public MvxObservableCollection<PrevBreedingItemViewModel> Items { get; private set; }

        public EventChoiceSelection CDatDefinition { get; set; }

        public string Title { get; set; }

        public int CurrentDCC { get; set; }

        public override void Prepare(object parameter)
        {
            // The parameter must be an EventChoiceSelection. With any other type, the `as` cast
            // yields null and reading Title throws.
            CDatDefinition = parameter as EventChoiceSelection;
            Title = CDatDefinition.Title;
            PopulateCDatChange();
        }

        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            // Reloads the bred events when the current event belongs to a different cow than
            // _currentCowId, or whenever an item entry is being edited.
            if (_currentCowId != NavigationService.CurrentEvent?.DairyCowId || NavigationService.CurrentItemEntry != null)
            {
                await GetCowBredEventsAsync();
            }
        }

        /// <summary>
        /// Returns true only when the user chooses the dialog's primary action. Any other outcome
        /// returns false.
        /// </summary>
        private async Task<bool> ShowEventEntryWarning(EventChangeResult ruleResult)
        {
            _modalDisplayed = true;
            var dialogParameters = new EventSanityCheckDialogParameters(ruleResult, NavigationService, _eventRulesHelper);
            var result = await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters) == MorpheusDialogViewModel.UserAction.PrimaryAction;

            _modalDisplayed = false;
            return result;
        }

        private async Task BackCommandExecuteAsync()
        {
            await NavigationService.Navigation.Close(this);
        }

        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            if (!_networkHelper.CheckConnection(true, false))
            {
                return;
            }

            await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation));
        }

        private async Task SelectOptionItemCommandAsync(CDatOptionItemViewModel cDatOption)
        {
            // Asks for a number of days before today, limited to 25 through 285. The current text
            // is prefilled, with an empty string used when there is none.
            var dialogParameters = new DialogInputParameters
            {
                CDatOptionItem = cDatOption,
                Title = LocalizedResources.ConceptionDate_Choose_New_DCC,
                Subtitle = LocalizedResources.ConceptionDate_Choose_New_DCC_Dialog_Desc,
                PrimaryActionText = LocalizedResources.Misc_Close.ToUpper(),
                SecondaryActionText = LocalizedResources.Misc_Ok.ToUpper(),
                ItemNumber = StandardItemNumber.DaysToConception,
                ValueType = ItemValueType.Days,
                EntryType = ItemEntryType.Spot,
                Constraint = new ItemConstraints { MaximumValue = 285, MinimumValue = 25 },
                Description = cDatOption.DisplayValue ?? string.Empty
            };

            var editConfirmed = await NavigationService.Navigation.Navigate<EditEntryDialogViewModel, DialogInputParameters, EditEntryDialogViewModel.UserAction>(dialogParameters);
            // The secondary action is the one labelled OK, so this branch runs only when the user
            // confirms. Close or dismissal does nothing.
            if (editConfirmed == EditEntryDialogViewModel.UserAction.SecondaryAction)
            {
                try
                {
                    // In item-entry mode the typed days are counted back from now and turned into
                    // a date in the dairy's time zone, then into UTC. For example, "40" gives the
                    // zoned date 40 days ago. Text that is not a number makes Int32.Parse throw.
                    if (NavigationService.CurrentItemEntry != null)
                    {
                        int days = Int32.Parse(cDatOption.DisplayValue);

                        var timezoneHelper = new TimeZoneHelper(NavigationService.CurrentDairy.TimeZone.ToString());
                        DateTimeOffset localMidnightAsUtc = timezoneHelper.GetZonedDate(DateTime.Now.AddDays(-days)).ToUniversalTime();

                        SetCDat(localMidnightAsUtc);

                        await Task.Delay(150);
                        await NavigationService.Navigation.Close(this);
                        return;
                    }

                    // In event mode there are three cases. Non-blank text saves the date and
                    // enables the sire cell. Whitespace or empty text clears the date, restores
                    // the default cell title and disables the sire cell. Null text saves nothing.
                    if (!string.IsNullOrWhiteSpace(cDatOption.DisplayValue))
                    {
                        int days = Int32.Parse(cDatOption.DisplayValue);
                        DateTime date = DateTime.Now.AddDays(-days);

                        SaveItemChange(date);
                        NavigationService.CurrentEvent.Cells[CDatDefinition.SireIndex].IsEnabled = true;
                    }
                    else if (cDatOption.DisplayValue != null)
                    {
                        SaveItemChange(null);
                        NavigationService.CurrentEvent.Cells[CDatDefinition.Index].Title = NavigationService.CurrentEvent.Cells[CDatDefinition.Index].GetDefaultTitle(true);
                        NavigationService.CurrentEvent.Cells[CDatDefinition.SireIndex].IsEnabled = false;
                    }

                    // In every event-mode case, the sire cell's title goes back to its default.
                    NavigationService.CurrentEvent.Cells[CDatDefinition.SireIndex].Title = NavigationService.CurrentEvent.Cells[CDatDefinition.SireIndex].GetDefaultTitle(true);

                    await Task.Delay(150);
                    await NavigationService.Navigation.Close(this);
                }
                catch (Exception ex)
                {
                    // Any exception is logged, and Close is skipped, so the page stays open.
                    NavigationService.FirebaseTracker.LogException(ex, NavigationService.GetExceptionInfo());
                }
            }
        }

        /// <summary>
        /// Writes the chosen date onto the item entry being edited. UpdatedValue and the change's
        /// DisplayValue are formatted from the UTC value, while the cow item's DisplayValue is
        /// first converted back into the dairy's time zone. RawValue carries the ItemChangeData
        /// whose Value is the UTC date.
        /// </summary>
        private void SetCDat(DateTimeOffset localMidnightAsUtc)
        {
            NavigationService.CurrentItemEntry.UpdatedValue = localMidnightAsUtc.ToString(UserViewModel.ShortDateFormat);
            var itemChange = GetItemChange(localMidnightAsUtc);
            // When there is no current cow, the change gets a cow id of 0. When there is no dairy
            // summary, it gets a dairy id of 0.
            itemChange.CowId = (ulong)(NavigationService.CurrentCow?.Cow.Id ?? 0);
            itemChange.DairyId = NavigationService.CurrentDairySummary?.Id ?? 0;
            itemChange.DisplayValue = localMidnightAsUtc.ToString(UserViewModel.ShortDateFormat);

            NavigationService.CurrentItemEntry.CowItem.DisplayValue = Instant.FromDateTimeOffset(localMidnightAsUtc)
                                                                         .InZone(NavigationService.CurrentDairy.TimeZone)
                                                                         .ToDateTimeOffset().ToString(UserViewModel.ShortDateFormat);
            NavigationService.CurrentItemEntry.RawValue = itemChange;
            NavigationService.CurrentItemEntry.IsEdited = true;
        }

        /// <summary>
        /// Runs in event mode only. It prefills Options[0] with the whole days elapsed since the
        /// date already in the conception-date cell. This happens only if that cell has a value and
        /// the sire cell either still shows its default title or is enabled. For example, a cell
        /// date 10.5 days ago gives "10".
        /// </summary>
        private void PopulateCDatChange()
        {
            if (NavigationService.CurrentItemEntry != null)
            {
                return;
            }

            if (NavigationService.CurrentEvent?.Cells[CDatDefinition.Index]?.Value != null &&
                (NavigationService.CurrentEvent.Cells[CDatDefinition.SireIndex].Title == NavigationService.CurrentEvent.Cells[CDatDefinition.SireIndex].GetDefaultTitle(true) ||
                (NavigationService.CurrentEvent.Cells[CDatDefinition.SireIndex].Title != NavigationService.CurrentEvent.Cells[CDatDefinition.SireIndex].GetDefaultTitle(true) &&
                NavigationService.CurrentEvent.Cells[CDatDefinition.SireIndex].IsEnabled)))
            {
                // The cell value is parsed back from its string form with the current culture
                // through Convert.ToDateTime.
                var conceptionDate = Convert.ToDateTime(NavigationService.CurrentEvent.Cells[CDatDefinition.Index].Value?.ToString());
                int days = DateTime.Now.Subtract(conceptionDate).Days;
                Options[0].DisplayValue = days.ToString();
            }
        }

        private async Task SelectItemCommandAsync(PrevBreedingItemViewModel cDatItem)
        {
            // In item-entry mode both the conception date and the sire are taken from the picked
            // BRED event. The event date is first zoned to the dairy and then converted to UTC.
            if (NavigationService.CurrentItemEntry != null)
            {
                var timezoneHelper = new TimeZoneHelper(NavigationService.CurrentDairy.TimeZone.ToString());
                DateTimeOffset localMidnightAsUtc = timezoneHelper.GetZonedDate(cDatItem.Event.EventDate).ToUniversalTime();

                SetCDat(localMidnightAsUtc);
                SetSire(cDatItem.Event.Remark);

                await NavigationService.Navigation.Close(this);

                return;
            }

            // In event mode, a non-empty remark becomes the sire cell's title and locks that cell.
            // The event date and the remark are then saved as item changes.
            NavigationService.CurrentCDatEntry = cDatItem;

            if (!string.IsNullOrEmpty(cDatItem.Event.Remark))
            {
                NavigationService.CurrentEvent.Cells[CDatDefinition.SireIndex].Title = cDatItem.Event.Remark;
                NavigationService.CurrentEvent.Cells[CDatDefinition.SireIndex].IsEnabled = false;
            }

            SaveItemChange(cDatItem.Event.EventDate.DateTime, cDatItem.Event.Remark, false);
            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// Does nothing when the remark is empty or no sire item definition is present. Otherwise
        /// it marks the first SIR1 or AlternativeSireRefForLactation definition as edited, with the
        /// remark as its value.
        /// </summary>
        private void SetSire(string remark)
        {
            if (string.IsNullOrEmpty(remark))
            {
                return;
            }

            var sireEditCowItem = NavigationService.CurrentItemEntryDefinitions.FirstOrDefault(it => it.ItemNumber == (int)StandardItemNumber.SIR1 || it.ItemNumber == (int)StandardItemNumber.AlternativeSireRefForLactation);

            if (sireEditCowItem == null)
            {
                return;
            }

            // The current event's ItemsDefinitions must contain a sire item, because First throws
            // when there is none.
            var itemChange = ItemSireChangeData(remark);
            itemChange.CowId = (ulong)(NavigationService.CurrentCow?.Cow.Id ?? 0);
            itemChange.DairyId = NavigationService.CurrentDairySummary?.Id ?? 0;
            itemChange.DisplayValue = remark;
            sireEditCowItem.CowItem.DisplayValue = remark;
            sireEditCowItem.RawValue = itemChange;
            sireEditCowItem.IsEdited = true;
        }

        /// <summary>
        /// Builds a conception-date change from CDatDefinition. A null date produces a change that
        /// clears the value. DateTime arguments from SaveItemChange are converted implicitly to
        /// DateTimeOffset using the local offset.
        /// </summary>
        private ItemChangeData GetItemChange(DateTimeOffset? date)
        {
            return new ItemChangeData
            {
                ItemNumber = (int)CDatDefinition.ItemNumber,
                EntryType = CDatDefinition.Type,
                ValueType = CDatDefinition.ValueType,
                IsEnabled = true,
                Value = date,
            };
        }

        private ItemChangeData ItemSireChangeData(string sire, bool isEnabled = true)
        {
            var entryDefinition = NavigationService.CurrentEvent.ItemsDefinitions.First(x =>
                x.ItemNumber == (int)StandardItemNumber.SIR1 || x.ItemNumber == (int)StandardItemNumber.AlternativeSireRefForLactation);

            // The sire is sent as a text entry with a NumericId value type, and its Value holds
            // the remark string unchanged.
            return new ItemChangeData
            {
                ItemNumber = entryDefinition.ItemNumber,
                EntryType = ItemEntryType.Text,
                ValueType = ItemValueType.NumericId,
                Value = sire,
            };
        }

        /// <summary>
        /// Saves a conception date, and optionally a sire, into the current event. Existing items
        /// with the same item numbers are removed first, so that re-adding them does not create
        /// duplicates.
        /// </summary>
        private async void SaveItemChange(DateTime? date, string remark = null, bool isEnabled = true)
        {
            // Remove old version of item from the event change, we will add it again at the end.
            var itemChange = GetItemChange(date);

            var item = NavigationService.CurrentEvent.Items.FirstOrDefault(x => x.ItemNumber == itemChange.ItemNumber);

            if (item != null)
            {
                NavigationService.CurrentEvent.Items.Remove(item);
            }

            // Saves the sire selected
            ItemChangeData sirItemChange = null;

            if (!string.IsNullOrEmpty(remark))
            {
                sirItemChange = ItemSireChangeData(remark, isEnabled);

                var sirItem = NavigationService.CurrentEvent.Items.FirstOrDefault(x => x.ItemNumber == sirItemChange.ItemNumber);

                if (sirItem != null)
                {
                    NavigationService.CurrentEvent.Items.Remove(sirItem);
                }
            }
            
            // AddEventItemChange is always called, because it is evaluated before the other
            // conditions. The change is applied locally when the service returns true, or when the
            // current list is not BatchEntry, QuickAdd or BatchDataEntry. When AddEventFromCowcard
            // is set, the change is applied regardless.
            if (!(_batchEntryService.AddEventItemChange(NavigationService.CurrentEvent.DairyCowId,
                                                        NavigationService.CurrentEvent.EventCode,
                                                        NavigationService.CurrentDairySummary.Id,
                                                        NavigationService.CurrentUser.User.Id,
                                                        itemChange) == false
                    && NavigationService?.CurrentList?.ListType != WorklistType.BatchEntry
                    && NavigationService?.CurrentList?.ListType != WorklistType.QuickAdd
                    && NavigationService?.CurrentList?.ListType != WorklistType.BatchDataEntry)
                    || NavigationService.AddEventFromCowcard)
            {
                NavigationService.CurrentEvent.Items.Add(itemChange);

                NavigationService.CurrentEvent.Cells[CDatDefinition.Index].Value = date;
                // A null date puts the cell's default title back in place of a formatted date.
                NavigationService.CurrentEvent.Cells[CDatDefinition.Index].Title = date?.ToString(UserViewModel.ShortDateFormat) ?? NavigationService.CurrentEvent.Cells[CDatDefinition.Index].GetDefaultTitle(true);

                // If the sire value is binded then add it to the item changes
                if (sirItemChange != null)
                {
                    // The sire change is added and sent only when the date change itself was
                    // applied above.
                    NavigationService.CurrentEvent.Items.Add(sirItemChange);

                    _batchEntryService.AddEventItemChange(NavigationService.CurrentEvent.DairyCowId,
                                                        NavigationService.CurrentEvent.EventCode,
                                                        NavigationService.CurrentDairySummary.Id,
                                                        NavigationService.CurrentUser.User.Id,
                                                        sirItemChange);
                }
            }

            // The view model closes after every save, whether or not the change was applied.
            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// Loads the cow's BRED events for the current dairy. The cow id comes from the current
        /// event, then from the current cow, and falls back to 0. The events are shown newest
        /// first, with ties broken by Id in descending order. When there are no qualifying events,
        /// Items is left as it was. Errors are logged and not rethrown.
        /// </summary>
        private async Task GetCowBredEventsAsync()
        {
            try
            {
                var events = await Task.Run(() => _herdService.FetchCowEventsByEventCodeAsync(
                    NavigationService.CurrentDairySummary.Id,
                    NavigationService.CurrentEvent?.DairyCowId ?? NavigationService.CurrentCow?.Cow.Id ?? 0,
                    StandardEventCode.BRED));

                DateTimeOffset minimunValue = NavigationService.CurrentDairy.MinimumDate.Date;

                // Events dated before the dairy's minimum date are dropped.
                var servicesPerformed = events?.SuccessValue?.Where(x => x.EventDate >= minimunValue).ToList();

                if (servicesPerformed?.Any() != true)
                {
                    return;
                }

                var orderEvents = servicesPerformed.OrderByDescending(e => e.EventDate).ThenByDescending(e => e.Id);

                Items.GenerateObservableCollection(orderEvents, e => new PrevBreedingItemViewModel(e));
            }
            catch (Exception ex)
            {
                NavigationService.FirebaseTracker.LogException(ex, NavigationService.GetExceptionInfo());
            }
        }
    }
}
