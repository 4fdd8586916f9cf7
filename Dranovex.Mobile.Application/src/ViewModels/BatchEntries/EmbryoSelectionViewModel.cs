/*
 * Lets the user pick an embryo for the current cow's event from the dairy's fresh and frozen
 * embryo lists. It also offers fixed "new embryo" options. When online, Prepare loads both lists
 * once per cow. Embryos whose IDs are in NavigationService.UsedEmbryos are hidden. OnSearch
 * narrows the lists by a prefix of cane, embryo ID or straw, depending on the selected criterion.
 * Picking an embryo reserves it and, if the embryo cell already holds a choice, asks before
 * overriding. It then fills the event cells, queues one change record per cell in _itemsChanges,
 * releases the previously assigned embryo and saves through the batch entry service. State that
 * outlives this view model (the current event, used embryos and the chosen filter) lives on the
 * navigation service.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Api.Shared.Models;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using Dranovex.Models.Sorting;
using Xamarin.Essentials;
using WorklistType = Dranovex.Mobile.Data.Entities.WorklistType;

namespace Dranovex.Mobile.Application.ViewModels.BatchEntries
{
    public class EmbryoSelectionViewModel : BaseViewModel<object>
    {
        /// <summary>
        /// Joins cane and straw in the embryo cell title; cane "A" with straw 3 gives "A / 3", and
        /// a null straw gives "A / ".
        /// </summary>
        private const string SLASH = " / ";
        /// <summary>
        /// Stored as the event's EmbryoId, and as the embryo change value, when a new-embryo option
        /// is chosen instead of a listed embryo.
        /// </summary>
        private const int NEW_EMBRYO_ID = 0;
        private readonly IBatchEntryService _batchEntryService;
        private readonly IHerdService _herdService;
        private readonly INetworkHelper _networkHelper;
        /// <summary>
        /// Change records queued by the two select handlers; SaveItemChanges replays every record
        /// in this list, in the order it was added.
        /// </summary>
        private readonly List<ItemChangeData> _itemsChanges;
        /// <summary>
        /// OnSearch wrapped by the Debounce helper with an argument of 50; the FilterString setter
        /// is the only caller.
        /// </summary>
        private readonly Action<string> _debouncedSearch;

        /// <summary>
        /// Cow whose embryos were last loaded successfully. It starts at 0, so the first Prepare
        /// fetches unless the event's cow ID is also 0.
        /// </summary>
        private ulong _currentCowId;
        private bool _isOnline;
        private string _filterString;
        /// <summary>
        /// Full sorted lists from the last successful fetch, null until then; OnSearch always
        /// rebuilds the visible collections from these rather than from the visible items.
        /// </summary>
        private IList<DairyEmbryo> _freshItems;
        private IList<DairyEmbryo> _frozenItems;
        private EmbryoCriteriaFilter _selectedCriteria;

        public IMvxAsyncCommand BackCommand { get; }
        public IMvxAsyncCommand<FreshAndFrozenItemViewModel> SelectFreshAndFrozenItemCommand { get; }
        public IMvxCommand<EmbryoOptionItemViewModel> SelectNewEmrbryoItemCommand { get; }
        public ICommand GoToHelpDocumentationCommand { get; }
        public ObservableCollection<EmbryoOptionItemViewModel> NewEmbryoOptions { get; }
        public MvxObservableCollection<FreshAndFrozenItemViewModel> FreshItems { get; private set; }
        public MvxObservableCollection<FreshAndFrozenItemViewModel> FrozenItems { get; private set; }
        public EventChoiceSelection EmbryoDefinition { get; private set; }
        public ICommand SelectEmbryoFilterCommand { get; }

        /// <summary>
        /// The bool marks the item as fresh (true) or frozen (false); both builders are passed as
        /// method groups to Select in OnSearch.
        /// </summary>
        public FreshAndFrozenItemViewModel BuildFreshItemViewModel(DairyEmbryo de) =>
            new FreshAndFrozenItemViewModel(de, true);

        public FreshAndFrozenItemViewModel BuildFrozenItemViewModel(DairyEmbryo de) =>
            new FreshAndFrozenItemViewModel(de, false);

        public bool IsOnline
        {
            get => _isOnline;
            set
            {
                _isOnline = value;
                RaisePropertyChanged();
            }
        }

        public MvxObservableCollection<EmbryoCriteriaFilter> EmbryoFilters { get; set; }
        public string Title { get; set; }

        public string FilterString
        {
            get => _filterString;
            set
            {
                // Setting the same text again returns here, so no repeated search is started.
                if (_filterString == value)
                    return;

                _filterString = value;
                RaisePropertyChanged();
                // The search runs on the thread pool, and the resulting task is handed to
                // UnwrapExceptionOnMainThread with AsyncDispatcher.
                Task.Run(() => _debouncedSearch(value)).UnwrapExceptionOnMainThread(AsyncDispatcher);
            }
        }

        public EmbryoCriteriaFilter SelectedCriteria
        {
            get => _selectedCriteria;
            set
            {
                _selectedCriteria = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The herd service backs both APIClientService and the embryo fetches. The filters are
        /// added in a fixed order (Cane, EmbryoId, Straw), so EmbryoFilters[0], the default picked
        /// in ViewAppeared, is Cane.
        /// </summary>
        public EmbryoSelectionViewModel(IMorpheusNavigationService navigationService,
            IBatchEntryService batchEntryService, IHerdService herdService, INetworkHelper networkHelper)
        {
            NavigationService = navigationService;
            APIClientService = _herdService = herdService;
            NavigationService.RetainScannerStatus = false;
            _networkHelper = networkHelper;
            _debouncedSearch = Helpers.TaskExtensions.Debounce<string>(OnSearch, 50);

            _batchEntryService = batchEntryService;

            SelectEmbryoFilterCommand = new MvxCommand<EmbryoCriteriaFilter>(SelectIdentifyFilterCommandExecuteAsync);

            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            SelectFreshAndFrozenItemCommand =
                new MvxAsyncCommand<FreshAndFrozenItemViewModel>(SelectFreshAndFrozenItemCommandAsync);
            SelectNewEmrbryoItemCommand = new MvxAsyncCommand<EmbryoOptionItemViewModel>(SelectNewEmrbryoItemCommandAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);

            NewEmbryoOptions = new ObservableCollection<EmbryoOptionItemViewModel>();
            EmbryoFilters = new MvxObservableCollection<EmbryoCriteriaFilter>();

            FreshItems = new MorpheusObservableCollection<FreshAndFrozenItemViewModel>();
            FrozenItems = new MorpheusObservableCollection<FreshAndFrozenItemViewModel>();

            _itemsChanges = new List<ItemChangeData>();

            // Adds one option item per EmbryoOptions value, in the order Enum.GetValues returns
            // them.
            Enum.GetValues(typeof(EmbryoOptions))
                .OfType<EmbryoOptions>()
                .ToList()
                .ForEach(options => NewEmbryoOptions.Add(new EmbryoOptionItemViewModel(options)));

            EmbryoFilters.Add(new EmbryoCriteriaFilter(EmbryoFilter.Cane, GetFilterLabel(EmbryoFilter.Cane)));
            EmbryoFilters.Add(new EmbryoCriteriaFilter(EmbryoFilter.EmbryoId, GetFilterLabel(EmbryoFilter.EmbryoId)));
            EmbryoFilters.Add(new EmbryoCriteriaFilter(EmbryoFilter.Straw, GetFilterLabel(EmbryoFilter.Straw)));
        }

        /// <summary>
        /// Maps a filter to its localized label; any value other than the three listed falls back
        /// to the embryo ID label.
        /// </summary>
        private string GetFilterLabel(EmbryoFilter options)
        {
            switch (options)
            {
                case EmbryoFilter.EmbryoId:
                    return LocalizedResources.Embryo_ID;
                case EmbryoFilter.Cane:
                    return LocalizedResources.EmbryoSelection_Cane;
                case EmbryoFilter.Straw:
                    return LocalizedResources.EmbryoSelection_Straw;
                default:
                    return LocalizedResources.Embryo_ID;
            }
        }

        /// <summary>
        /// The parameter must be an EventChoiceSelection; anything else leaves EmbryoDefinition
        /// null, and reading its Title throws. Embryos are fetched only when a connection exists
        /// and the event's cow differs from the last loaded cow. Re-preparing for the same cow
        /// keeps the existing lists, and going offline keeps whatever was shown before.
        /// </summary>
        public override async void Prepare(object parameter)
        {
            EmbryoDefinition = parameter as EventChoiceSelection;
            Title = EmbryoDefinition.Title;
            IsOnline = _networkHelper.CheckConnection(showMessage: false, application: false);

            if (IsOnline && _currentCowId != NavigationService.CurrentEvent.DairyCowId)
                await GetFreshAndFrozenEventsAsync();

            RaisePropertyChanged(nameof(Prepare));
        }

        /// <summary>
        /// The chosen criterion is kept on the navigation service, so it survives across visits;
        /// only the first visit falls back to Cane.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();

            if (NavigationService.SelectedEmbryoFilterCriteria == null)
            {
                EmbryoFilters[0].IsSelected = true;
                NavigationService.SelectedEmbryoFilterCriteria = EmbryoFilters[0];
            }

            SelectedCriteria = NavigationService.SelectedEmbryoFilterCriteria;
            // Flags are matched by Name because the stored criterion may be an instance built by
            // an earlier view model, not one of this list's items.
            EmbryoFilters?.ToList().ForEach(x => x.IsSelected = x.Name == SelectedCriteria.Name);

            RaisePropertyChanged(nameof(SelectedCriteria));
            RaisePropertyChanged(nameof(ViewAppeared));
        }

        private async Task BackCommandExecuteAsync()
        {
            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// Shows the connection message when offline and stops there. A null or malformed
        /// configured URL makes the Uri constructor throw.
        /// </summary>
        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            bool isOnline = _networkHelper.CheckConnection(showMessage: true, application: false);
            if (!isOnline)
                return;

            var urlGoToHelpDocumentation = ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation;
            await Browser.OpenAsync(new Uri(urlGoToHelpDocumentation));
        }

        /// <summary>
        /// Select a new embryo from the available choices
        /// </summary>
        private async Task SelectNewEmrbryoItemCommandAsync(EmbryoOptionItemViewModel newEmbryoOption)
        {
            // The embryo cell differs from its default title only after an embryo or option was
            // recorded earlier. ShowOverrideDialogAsync returns true for Yes, so showOverride ends
            // up true only when the user declined, and the method then returns with nothing
            // changed.
            var showOverride = NavigationService.CurrentEvent.Cells[EmbryoDefinition.IndexDictionary[StandardItemNumber.EMBRYO_ID]].Title !=
                               NavigationService.CurrentEvent.Cells[EmbryoDefinition.IndexDictionary[StandardItemNumber.EMBRYO_ID]]
                                   .GetDefaultTitle(true);

            if (showOverride)
                showOverride = !await ShowOverrideDialogAsync();

            if (showOverride)
                return;

            // Clears every mapped cell except index 0 and the TECH cell; with indices {0, 1, 2, 5}
            // and TECH at 5, only cells 1 and 2 are cleared. Each gets a null-value NoInformation
            // record, and GetItemChange re-enables the cell.
            foreach (var itemIndex in EmbryoDefinition.IndexDictionary.Values
                .Where(itemIndex => itemIndex >= 1 && itemIndex != EmbryoDefinition.IndexDictionary[StandardItemNumber.TECH]))
            {
                NavigationService.CurrentEvent.Cells[itemIndex].Title = string.Empty;
                NavigationService.CurrentEvent.Cells[itemIndex].Value = null;
                _itemsChanges.Add(GetItemChange(NavigationService.CurrentEvent.Cells[itemIndex], null, noInformation: true));
            }

            // The embryo cell may already have been cleared by the loop. Its record with value 0
            // is queued after that cleared record, so SaveItemChanges handles this one last.
            var embryoCell = NavigationService.CurrentEvent.Cells[EmbryoDefinition.IndexDictionary[StandardItemNumber.EMBRYO_ID]];
            embryoCell.Title = LocalizedResources.EmbryoSelection_Option;
            _itemsChanges.Add(GetItemChange(embryoCell, NEW_EMBRYO_ID));

            // Releases the embryo still stored on the event and drops it from UsedEmbryos, so it
            // shows up again on the next search. This must run before EmbryoId is overwritten with
            // 0.
            await _batchEntryService.ReleaseEmbryo(NavigationService.CurrentDairySummary.Id, NavigationService.CurrentEvent.EmbryoId);
            NavigationService.UsedEmbryos.Remove(NavigationService.CurrentEvent.EmbryoId);

            NavigationService.CurrentEvent.EmbryoId = NEW_EMBRYO_ID;
            // SaveItemChanges sends EmbryoId to AddEmbryoInformation, so EmbryoId is set first.
            SaveItemChanges();
            await Task.Delay(150);
            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// Select a FROZEN or FRESH embryo from the available choices
        /// </summary>
        private async Task SelectFreshAndFrozenItemCommandAsync(FreshAndFrozenItemViewModel freshAndFrozenItem)
        {
            // The recipient is set on the embryo object before reserving, so the reservation
            // carries the current cow. A failed reservation shows the error dialog and leaves the
            // event cells untouched.
            freshAndFrozenItem.DairyEmbryo.RecipientId = NavigationService.CurrentEvent.DairyCowId;

            if (!await _batchEntryService.ReserveEmbryo(NavigationService.CurrentDairySummary.Id,
                freshAndFrozenItem.DairyEmbryo))
            {
                await ShowEmbryoReservationError();

                return;
            }

            // The override prompt appears only when the transfer batch cell no longer shows its
            // default title, which means an embryo or the no-embryo option was already recorded.
            // Answering No leaves the event unchanged, releases the embryo just reserved and
            // returns.
            var showOverride = NavigationService.CurrentEvent.Cells[EmbryoDefinition.IndexDictionary[StandardItemNumber.EMBRYO_ID]].Title !=
                               NavigationService.CurrentEvent.Cells[EmbryoDefinition.IndexDictionary[StandardItemNumber.EMBRYO_ID]]
                                   .GetDefaultTitle(true);

            if (showOverride)
                showOverride = !await ShowOverrideDialogAsync();

            if (showOverride)
            {
                await _batchEntryService.ReleaseEmbryo(NavigationService.CurrentDairySummary.Id, freshAndFrozenItem.DairyEmbryo.Id);
                return;
            }
            // The chosen item is kept on the navigation service only once the override question
            // has passed.
            NavigationService.CurrentFreshAndFrozenEmbryo = freshAndFrozenItem;

            var currentEventCells = NavigationService.CurrentEvent.Cells;
            var indexDictionary = EmbryoDefinition.IndexDictionary;
            var selectedEmbryo = freshAndFrozenItem.DairyEmbryo;

            // With a SireId, the sire is looked up and its SireDefault is shown. With no SireId,
            // or no sire found, the embryo's own Sire text is used. Either way the SIR1 cell is
            // disabled.
            var cow = selectedEmbryo.SireId.HasValue
                ? _batchEntryService.GetSiresById(NavigationService.CurrentDairySummary.Id, selectedEmbryo.SireId.Value)
                : null;

            if (cow != null)
            {
                currentEventCells[indexDictionary[StandardItemNumber.SIR1]].Title = cow.SireDefault;
                _itemsChanges.Add(GetItemChange(currentEventCells[EmbryoDefinition.IndexDictionary[StandardItemNumber.SIR1]], cow.SireDefault, isEnabled: false));
            }
            else
            {
                currentEventCells[indexDictionary[StandardItemNumber.SIR1]].Title = selectedEmbryo.Sire;
                _itemsChanges.Add(GetItemChange(currentEventCells[EmbryoDefinition.IndexDictionary[StandardItemNumber.SIR1]], selectedEmbryo.Sire, isEnabled: false));
            }

            // The cell shows cane and straw, but the queued value is the embryo Id; this cell
            // stays enabled because isEnabled is left at its default.
            currentEventCells[EmbryoDefinition.IndexDictionary[StandardItemNumber.EMBRYO_ID]].Title = selectedEmbryo.Cane + SLASH + selectedEmbryo.Straw;
            _itemsChanges.Add(GetItemChange(currentEventCells[EmbryoDefinition.IndexDictionary[StandardItemNumber.EMBRYO_ID]], selectedEmbryo.Id));

            currentEventCells[indexDictionary[StandardItemNumber.EMBRYO_DONOR]].Title = selectedEmbryo.Donor;
            _itemsChanges.Add(GetItemChange(currentEventCells[EmbryoDefinition.IndexDictionary[StandardItemNumber.EMBRYO_DONOR]], selectedEmbryo.Donor, isEnabled: false));

            currentEventCells[indexDictionary[StandardItemNumber.EMBRYO_BREED]].Title = selectedEmbryo.Breed;
            _itemsChanges.Add(GetItemChange(currentEventCells[EmbryoDefinition.IndexDictionary[StandardItemNumber.EMBRYO_BREED]], selectedEmbryo.Breed, isEnabled: false));
            // Stage, grade, storage and recovery type are shown via ToString for now;
            // SetLabelForEmbryoItems later swaps in choice labels where definitions have them.
            // Stage and grade stay enabled, while the other cells are disabled.
            currentEventCells[indexDictionary[StandardItemNumber.EMBRYO_STAGE]].Title = selectedEmbryo.Stage.ToString();
            _itemsChanges.Add(GetItemChange(currentEventCells[EmbryoDefinition.IndexDictionary[StandardItemNumber.EMBRYO_STAGE]], selectedEmbryo.Stage));
            currentEventCells[indexDictionary[StandardItemNumber.EMBRYO_GRADE]].Title = selectedEmbryo.Grade.ToString();
            _itemsChanges.Add(GetItemChange(currentEventCells[EmbryoDefinition.IndexDictionary[StandardItemNumber.EMBRYO_GRADE]], selectedEmbryo.Grade));
            currentEventCells[indexDictionary[StandardItemNumber.EMBRYO_STORAGE]].Title = selectedEmbryo.Storage.ToString();
            _itemsChanges.Add(GetItemChange(currentEventCells[EmbryoDefinition.IndexDictionary[StandardItemNumber.EMBRYO_STORAGE]], selectedEmbryo.Storage, isEnabled: false));
            currentEventCells[indexDictionary[StandardItemNumber.RECOVERY_TYPE]].Title = selectedEmbryo.RecoveryType.ToString();
            _itemsChanges.Add(GetItemChange(currentEventCells[EmbryoDefinition.IndexDictionary[StandardItemNumber.RECOVERY_TYPE]],
                selectedEmbryo.RecoveryType, isEnabled: false));
            // decimal.ToInt32 truncates toward zero, so an age of 6.8 becomes 6, and a value
            // outside the int range throws OverflowException.
            currentEventCells[indexDictionary[StandardItemNumber.EMBRYO_AGE]].Title = decimal.ToInt32(selectedEmbryo.EmbryoAge).ToString();
            _itemsChanges.Add(GetItemChange(currentEventCells[EmbryoDefinition.IndexDictionary[StandardItemNumber.EMBRYO_AGE]],
                decimal.ToInt32(selectedEmbryo.EmbryoAge), isEnabled: false));

            // Swaps the event's embryo. The old ID is released and removed from UsedEmbryos, the
            // new ID is added so other events' lists hide it, and EmbryoId is updated before
            // saving.
            await _batchEntryService.ReleaseEmbryo(NavigationService.CurrentDairySummary.Id, NavigationService.CurrentEvent.EmbryoId);
            NavigationService.UsedEmbryos.Remove(NavigationService.CurrentEvent.EmbryoId);

            NavigationService.UsedEmbryos.Add(selectedEmbryo.Id);
            NavigationService.CurrentEvent.EmbryoId = selectedEmbryo.Id;
            // SaveItemChanges is async void, but its loop and service calls run before its first
            // await. The event items are therefore already replaced when SetLabelForEmbryoItems
            // reads them.
            SaveItemChanges();
            SetLabelForEmbryoItems();
            await Task.Delay(150);
            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// Moves the selection flag to the tapped filter and stores it on the navigation service.
        /// The last search reruns only when filter text exists, so the lists reflect the new
        /// criterion.
        /// </summary>
        private void SelectIdentifyFilterCommandExecuteAsync(EmbryoCriteriaFilter filter)
        {
            SelectedCriteria.IsSelected = false;
            filter.IsSelected = true;
            SelectedCriteria = filter;
            NavigationService.SelectedEmbryoFilterCriteria = SelectedCriteria;
            EmbryoFilters?.ToList().ForEach(x => x.IsSelected = x.Name == SelectedCriteria.Name);
            RaisePropertyChanged(nameof(SelectedCriteria));
            if (_filterString != null && !string.IsNullOrEmpty(_filterString))
                OnSearch(_filterString);
        }

        /// <summary>
        /// Empty text shows every unused embryo. Otherwise the selected criterion decides which
        /// value must start with the text, using culture-sensitive, case-sensitive StartsWith. With
        /// EmbryoId and text "12", IDs 12, 120 and 1234 match, but 312 does not. Any exception,
        /// such as null lists before the first fetch or no selected criterion, is logged instead of
        /// thrown.
        /// </summary>
        public void OnSearch(string filterBy)
        {
            try
            {
                if (string.IsNullOrEmpty(filterBy))
                {
                    FreshItems.ReplaceWith(_freshItems
                    .Select(BuildFreshItemViewModel)
                    .Where(embryo => !NavigationService.UsedEmbryos.Contains(embryo.DairyEmbryo.Id)));
                    FrozenItems.ReplaceWith(_frozenItems
                        .Select(BuildFrozenItemViewModel)
                        .Where(embryo => !NavigationService.UsedEmbryos.Contains(embryo.DairyEmbryo.Id)));
                    RaisePropertyChanged(nameof(OnSearch));
                    return;
                }
                switch (_selectedCriteria.Filter)
                {
                    case EmbryoFilter.EmbryoId:
                        FreshItems.ReplaceWith(_freshItems
                        .Select(BuildFreshItemViewModel)
                        .Where(embryo => !NavigationService.UsedEmbryos.Contains(embryo.DairyEmbryo.Id) &&
                                        embryo.DairyEmbryo.Id.ToString().StartsWith(filterBy)));
                        FrozenItems.ReplaceWith(_frozenItems
                            .Select(BuildFrozenItemViewModel)
                            .Where(embryo => !NavigationService.UsedEmbryos.Contains(embryo.DairyEmbryo.Id) &&
                                             embryo.DairyEmbryo.Id.ToString().StartsWith(filterBy)));
                        break;
                    // Embryos with no cane are excluded rather than matched.
                    case EmbryoFilter.Cane:
                        FreshItems.ReplaceWith(_freshItems
                        .Select(BuildFreshItemViewModel)
                        .Where(embryo => !NavigationService.UsedEmbryos.Contains(embryo.DairyEmbryo.Id) &&
                                        !string.IsNullOrEmpty(embryo.DairyEmbryo.Cane) &&
                                        embryo.DairyEmbryo.Cane.StartsWith(filterBy)));
                        FrozenItems.ReplaceWith(_frozenItems
                            .Select(BuildFrozenItemViewModel)
                            .Where(embryo => !NavigationService.UsedEmbryos.Contains(embryo.DairyEmbryo.Id) &&
                                             !string.IsNullOrEmpty(embryo.DairyEmbryo.Cane) &&
                                             embryo.DairyEmbryo.Cane.StartsWith(filterBy)));
                        break;
                    // Embryos with no straw are excluded; a straw of 40 matches the text "4" but
                    // not "0".
                    case EmbryoFilter.Straw:
                        FreshItems.ReplaceWith(_freshItems
                        .Select(BuildFreshItemViewModel)
                        .Where(embryo => !NavigationService.UsedEmbryos.Contains(embryo.DairyEmbryo.Id) &&
                                         embryo.DairyEmbryo.Straw.HasValue &&
                                         embryo.DairyEmbryo.Straw.ToString().StartsWith(filterBy)));
                        FrozenItems.ReplaceWith(_frozenItems
                            .Select(BuildFrozenItemViewModel)
                            .Where(embryo => !NavigationService.UsedEmbryos.Contains(embryo.DairyEmbryo.Id) &&
                                             embryo.DairyEmbryo.Straw.HasValue &&
                                             embryo.DairyEmbryo.Straw.ToString().StartsWith(filterBy)));
                        break;
                    // Any other criterion behaves like EmbryoId.
                    default:
                        FreshItems.ReplaceWith(_freshItems
                        .Select(BuildFreshItemViewModel)
                        .Where(embryo => !NavigationService.UsedEmbryos.Contains(embryo.DairyEmbryo.Id) &&
                                        embryo.DairyEmbryo.Id.ToString().StartsWith(filterBy)));
                        FrozenItems.ReplaceWith(_frozenItems
                            .Select(BuildFrozenItemViewModel)
                            .Where(embryo => !NavigationService.UsedEmbryos.Contains(embryo.DairyEmbryo.Id) &&
                                             embryo.DairyEmbryo.Id.ToString().StartsWith(filterBy)));
                        break;
                }

                RaisePropertyChanged(nameof(OnSearch));
            }
            catch (Exception e)
            {
                NavigationService?.FirebaseTracker.LogException(e, NavigationService?.GetExceptionInfo());
            }

        }

        /// <summary>
        /// A single OK dialog for a failed reservation; its result is awaited but not used.
        /// </summary>
        private async Task ShowEmbryoReservationError()
        {
            var dialogParams = new MorpheusDialogParameters
            {
                Title = LocalizedResources.An_Error_Occurred,
                Description = LocalizedResources.Embryo_Was_Already_Used_Error,
                SecondaryActionText = LocalizedResources.Misc_Ok,
                PreferredAction = MorpheusDialogViewModel.UserAction.SecondaryAction,
            };

            await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters,
                MorpheusDialogViewModel.UserAction>(dialogParams);
        }

        /// <summary>
        /// Rewrites titles only for breed, grade, storage, stage, recovery type and age. For each
        /// such item with a choice definition, the value's string form is matched against each
        /// choice's Value string; a value of 2 matches a choice whose Value prints as "2". When
        /// nothing matches, the title is blanked and the first item with that number is flagged
        /// NoInformation and sent to the service. Definitions without choices keep the ToString
        /// title.
        /// </summary>
        private void SetLabelForEmbryoItems()
        {
            var currentEvent = NavigationService.CurrentEvent;
            foreach (var itemChange in currentEvent.Items)
            {
                if (itemChange.ItemNumber != (int) StandardItemNumber.EMBRYO_BREED &&
                    itemChange.ItemNumber != (int) StandardItemNumber.EMBRYO_GRADE &&
                    itemChange.ItemNumber != (int) StandardItemNumber.EMBRYO_STORAGE &&
                    itemChange.ItemNumber != (int) StandardItemNumber.EMBRYO_STAGE &&
                    itemChange.ItemNumber != (int) StandardItemNumber.RECOVERY_TYPE && 
                    itemChange.ItemNumber != (int) StandardItemNumber.EMBRYO_AGE)
                    continue;

                var cell = currentEvent.Cells.Where(i => itemChange.ItemNumber == (int) i.ItemNumber);

                foreach (var genericEventCellItem in cell)
                {
                    var itemEntryDefinition =
                        currentEvent.ItemsDefinitions.FirstOrDefault(j => j.ItemNumber == itemChange.ItemNumber);

                    if (itemEntryDefinition?.Choices != null && itemEntryDefinition.Choices.Count > 0)
                    {
                        var choiceDefinition = itemEntryDefinition.Choices.FirstOrDefault(k =>
                            k.Value?.ToString() == itemChange.Value?.ToString());

                        if (choiceDefinition != null)
                        {
                            genericEventCellItem.Title = choiceDefinition.Label;
                        }
                        else
                        {
                            genericEventCellItem.Title = string.Empty;

                            var noInformationItem =
                                currentEvent.Items.FirstOrDefault(x => x.ItemNumber == itemChange.ItemNumber);

                            if (noInformationItem != null)
                            {
                                noInformationItem.NoInformation = true;
                                _batchEntryService.AddEventItemChange(currentEvent.DairyCowId,
                                    currentEvent.EventCode, NavigationService.CurrentDairySummary.Id,
                                    NavigationService.CurrentUser.User.Id, noInformationItem);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// No is the primary action and Yes the secondary. Only the secondary action counts as
        /// consent, so any other result returns false.
        /// </summary>
        private async Task<bool> ShowOverrideDialogAsync()
        {
            var overrideDialogParameters = new MorpheusDialogParameters
            {
                Title = LocalizedResources.EmbryoSelection_Override_Title,
                Description = LocalizedResources.EmbryoSelection_Override_Description,
                PrimaryActionText = LocalizedResources.Misc_No,
                SecondaryActionText = LocalizedResources.Misc_Yes
            };

            var dialogAction =
                await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters,
                    MorpheusDialogViewModel.UserAction>(overrideDialogParameters);

            return dialogAction == MorpheusDialogViewModel.UserAction.SecondaryAction;
        }

        /// <summary>
        /// Sets the cell's IsEnabled as a side effect and copies the cell's current Title into
        /// DisplayValue, so callers set the Title before building the record.
        /// </summary>
        private ItemChangeData GetItemChange(GenericEventCellItem genericEventCellItem, object value, bool isEnabled = true, bool noInformation = false)
        {
            genericEventCellItem.IsEnabled = isEnabled;
            return new ItemChangeData
            {
                ItemNumber = (int)genericEventCellItem.ItemNumber,
                EntryType = genericEventCellItem.EntryType,
                ValueType = genericEventCellItem.ValueType,
                Value = value,
                DisplayValue = genericEventCellItem.Title,
                IsEnabled = isEnabled,
                NoInformation = noInformation
            };
        }

        /// <summary>
        /// For each queued change, the event item with the same number is removed, and the change
        /// is then sent to AddEventItemChange. The change is added back to the event items only
        /// when that call returns false, the current list is descriptive mating, timed mating or
        /// static status, or the event came from the cow card. The call is always made, since it
        /// comes first in the condition. Embryo information is then removed and re-added using the
        /// event's EmbryoId, and the view is closed.
        /// </summary>
        private async void SaveItemChanges()
        {
            foreach (var itemChange in _itemsChanges)
            {
                var item = NavigationService.CurrentEvent.Items.FirstOrDefault(x => x.ItemNumber == itemChange.ItemNumber);
                if (item != null)
                    NavigationService.CurrentEvent.Items.Remove(item);

                if (!_batchEntryService.AddEventItemChange(NavigationService.CurrentEvent.DairyCowId, NavigationService.CurrentEvent.EventCode,
                    NavigationService.CurrentDairySummary.Id, NavigationService.CurrentUser.User.Id, itemChange) ||
                    (NavigationService?.CurrentList?.ListType == WorklistType.DescriptiveMating ||
                     NavigationService?.CurrentList?.ListType == WorklistType.TimedMating ||
                     NavigationService?.CurrentList?.ListType == WorklistType.StaticStatus
                     || NavigationService.AddEventFromCowcard))
                    NavigationService.CurrentEvent.Items.Add(itemChange);

            }
            _batchEntryService.RemoveEmbryoInformation(NavigationService.CurrentEvent.DairyCowId,
                NavigationService.CurrentEvent.EventCode, NavigationService.CurrentDairySummary.Id,
                NavigationService.CurrentUser.User.Id);

            _batchEntryService.AddEmbryoInformation(NavigationService.CurrentEvent.DairyCowId,
                NavigationService.CurrentEvent.EventCode, NavigationService.CurrentDairySummary.Id,
                NavigationService.CurrentUser.User.Id, NavigationService.CurrentEvent.EmbryoId);

            await NavigationService.Navigation.Close(this);
        }

        /// <summary>
        /// Fresh and frozen embryos are fetched one after the other. Each list is ordered by straw,
        /// where null straws sort first. A failed result whose SuccessValue is null makes OrderBy
        /// throw; that is logged, and _currentCowId is left unchanged, so the next Prepare tries
        /// again.
        /// </summary>
        private async Task GetFreshAndFrozenEventsAsync()
        {
            try
            {
                var freshEmbryoResult = await RunSafe(() => _herdService.FetchFreshEmbryosByDairyIdAsync(NavigationService.CurrentDairySummary.Id));
                var frozenEmbryoResult =  await RunSafe(() => _herdService.FetchFrozenEmbryosByDairyIdAsync(NavigationService.CurrentDairySummary.Id));

                _freshItems = freshEmbryoResult.SuccessValue.OrderBy(e => e.Straw).ToList();
                _frozenItems = frozenEmbryoResult.SuccessValue.OrderBy(e => e.Straw).ToList();
                FreshItems.ReplaceWith(_freshItems.Select(de => new FreshAndFrozenItemViewModel(de, true))
                    .Where(embryo => !NavigationService.UsedEmbryos.Contains(embryo.DairyEmbryo.Id)));
                FrozenItems.ReplaceWith(_frozenItems.Select(de => new FreshAndFrozenItemViewModel(de, false))
                    .Where(embryo => !NavigationService.UsedEmbryos.Contains(embryo.DairyEmbryo.Id)));

        
                // Refreshes all bindings once both collections are replaced; the cow ID is
                // recorded only after this succeeds.
                await this.RaiseAllPropertiesChanged();
                _currentCowId = NavigationService.CurrentEvent.DairyCowId;
            }
            catch (Exception ex)
            {
                NavigationService?.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
            }
        }
    }
}
