/*
 * Drives a pen's worklist animals screen, a part of the view model class that holds its commands,
 * search, selection and list reloading. Prepare stores the pen and calls LoadWorklist, which fills
 * the definitions and the local `_searchSource` list used later by search and by building animal
 * rows. Setting SelectedAnimal points `NavigationService.CurrentWorlistAnimal` at it, loads its
 * events and may open a hospital details screen. Adding an event runs a rule check first and, when
 * the check fails, asks the user to confirm before opening the add-event screen. `_modalDisplayed`
 * is shared between the warning dialog and ViewAppearing, so returning from that dialog does not
 * clear the selection or reload the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using NodaTime;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Messages;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Data.Enums;
using Dranovex.Mobile.Data.Extensions;
using Dranovex.Mobile.Domain.CarePackages;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Mobile.Domain.Models;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Api.Shared.Extensions;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    public partial class WorklistAnimalsViewModel : BaseViewModel<WorklistPenViewModel>
    {
        /// <summary>
        /// A null or "other" entry goes to the event list screen for the selected animal. Any other
        /// entry is checked against the event rules, with `NewCowNumber` reset to 0 before
        /// validation. When `ReadyToProcess` is true, the `||` skips the warning dialog. Otherwise
        /// navigation happens only if the user confirms the warning. Before navigating, the
        /// selected animal becomes the navigation service's current animal and the current cow is
        /// refreshed.
        /// </summary>
        private async Task AddEventCommandExecuteAsync(EventEntryItemViewModel eventEntry)
        {
            CameFromEvetSection = true;
            NavigationService.FirebaseTracker.AddLog($"{nameof(WorklistAnimalsViewModel)} - Add Event - EventCode: {eventEntry?.EventCode} - EventName: {eventEntry?.EventDisplayName}", PriorityLevel.Trace, Tags.Trace);
            if (eventEntry != null && !eventEntry.IsOther)
            {
                var cow = await RunSafe(() => _herdService.FetchCowAsync(NavigationService.CurrentDairySummary.Id, SelectedAnimal.WorklistCow.DairyCowId));
                _eventRuleParams.NewCowNumber = 0;
                var ruleResult = EventRuleCheckContext.Validate(eventEntry.EventCode, cow, _eventRuleParams);
                ruleResult.AnimalId = GetIdentifyValue(_herdService.GetCowFromIndex(cow.Id));
                var confirmBypass = ruleResult.ReadyToProcess || await ShowEventEntryWarning(ruleResult);
                if (confirmBypass)
                {
                    NavigationService.CurrentWorlistAnimal = SelectedAnimal;
                    await UpdateCurrentCow();
                    await NavigateToAddEventView(eventEntry);
                }
            }
            else 
            {
                await NavigationService.Navigation.Navigate<VetlistEventListViewModel, CowIndexViewModel>(SelectedAnimal);
            }
        }

        /// <summary>
        /// Sets `_modalDisplayed` for as long as the dialog is open. This lets ViewAppearing skip
        /// resetting the selection and reloading the lists when the screen shows again after the
        /// dialog. The method returns true only when the dialog ends with the primary action; any
        /// other user action counts as declining the bypass.
        /// </summary>
        private async Task<bool> ShowEventEntryWarning(EventChangeResult ruleResult)
        {
            _modalDisplayed = true;

            var dialogParameters = new EventSanityCheckDialogParameters(ruleResult, NavigationService, _eventRulesHelper);
            var confirmBypass = await NavigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters) == MorpheusDialogViewModel.UserAction.PrimaryAction;

            _modalDisplayed = false;

            return confirmBypass;
        }

        /// <summary>
        /// Opens an existing event for editing. It first makes the selected animal current and
        /// refreshes the cow, then copies the animal's display cow number and identity number onto
        /// the event item so the edit screen shows them.
        /// </summary>
        private async Task SelectedEventCommandExecuteAsync(EventItemChangeViewModel eventData)
        {
            NavigationService.FirebaseTracker.AddLog($"{nameof(WorklistAnimalsViewModel)} - Edit Event - EventCode: {eventData?.EventCode} - EventName: {eventData?.EventName}", PriorityLevel.Trace, Tags.Trace);
            NavigationService.CurrentWorlistAnimal = SelectedAnimal;
            await UpdateCurrentCow();
            eventData.Index = 1;
            eventData.DisplayCowNumber = SelectedAnimal.DisplayCowNumber;
            eventData.DisplayIdentityNumber = SelectedAnimal.DisplayIdenfityNumber;
            await NavigationService.Navigation.Navigate<VetlistAddEventViewModel, EventItemChangeViewModel>(eventData);
        }

        /// <summary>
        /// The help page opens in the system browser only when the connection check passes;
        /// otherwise the command does nothing.
        /// </summary>
        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            if (_networkHelper.CheckConnection(true, false))
            {
                await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation), BrowserLaunchMode.SystemPreferred);
            }
        }

        /// <summary>
        /// Finds the event definition by comparing event codes as integers, so the two code values
        /// match even if they are of different enum types. If no definition matches,
        /// `FirstOrDefault` passes null on to `VetlistHelper.NewEventChange`.
        /// </summary>
        private async Task NavigateToAddEventView(EventEntryItemViewModel eventEntry)
        {
            var eventsDefinitions = _batchEntryService.LoadEventDefinitions();
            var definition = eventsDefinitions.FirstOrDefault(x => (int)x.EventCode == (int)eventEntry.EventCode);

            var eventItemChangeViewModel = await VetlistHelper.NewEventChange(definition, NavigationService.CurrentDairySummary.Id, SelectedAnimal.WorklistCow.DairyCowId,
                GetIdentifyValue(_herdService.GetCowFromIndex(SelectedAnimal.WorklistCow.DairyCowId)), NavigationService, _herdService, _batchEntryService, _dairyService);
            await NavigationService.Navigation.Navigate<VetlistAddEventViewModel, EventItemChangeViewModel>(eventItemChangeViewModel);
        }

        /// <summary>
        /// Must run before search or row building, because it fills `_itemDefinitions` and
        /// `_eventsDefinitions`, which CreateWorklistAnimalViewModelFromCowIndex passes on. It also
        /// fills `_searchSource`, which both search paths read. The navigation service's current
        /// list is read as the main worklist view model, and its pens and animals are taken from
        /// there.
        /// </summary>
        private void LoadWorklist()
        {
            _itemDefinitions = (List<CowItemDefinition>)_herdService.GetCowItemsDefinitionAsync();
            _eventsDefinitions = _batchEntryService.LoadEventDefinitions();

            var mainWorklistVm = NavigationService.CurrentList as WorklistViewModel;

            _pensWorklist = mainWorklistVm.Pens.Select(x => x as WorklistPenViewModel).ToList();

            _searchSource = mainWorklistVm.Animals;

            // The projection changes each animal object in place and then collects the same
            // objects into a new list. Add-animal labels show only when the user has write access
            // and search mode is already on.
            _searchSource = _searchSource.Select(x =>
            {
                x.DisplayIdenfityNumber = GetIdentifyValue(x.Index);
                x.ShowAddAnimalsLabels = HasWriteAccess && SearchMode;
                return x;
            }).ToList();
        }

        /// <summary>
        /// Fills the result list from history before search mode is switched on, then clears any
        /// selection so no animal stays highlighted while searching.
        /// </summary>
        private void SearchCowCommandExecute()
        {
            InitializeSearchHistory();
            SearchMode = true;
            UnSelectItem();
        }

        /// <summary>
        /// An empty search text shows the history title; any typed text shows the results title.
        /// </summary>
        public string SearchTitle => SearchBy.Length > 0 ? LocalizedResources.Herd_Search_Results : LocalizedResources.Herd_Search_History;

        public MvxObservableCollection<WorklistAnimalViewModel> SearchResults { get; }

        /// <summary>
        /// Commas become dots before searching, so "12,5" is searched as "12.5". An empty search
        /// restores the history list. With write access, the herd service is asked for up to 25
        /// cows on page 1. When the value is not valid, an empty list is used without any query.
        /// Any exception leaves an empty result list.
        /// </summary>
        private void OnSearch(string findBy, bool isEmpty, bool validSearchValue)
        {
            findBy = findBy?.Replace(",", ".");
            if (string.IsNullOrEmpty(findBy))
            {
                SearchSource.Clear();
                SearchSource.ReplaceWith(_searchHistory);
            }
            else if (HasWriteAccess)
            {
                try
                {
                    // Each herd match is turned back into the matching object from
                    // `_searchSource`. Matches with no worklist counterpart come back as null and
                    // are removed. `ResultsNotFound` is based on the raw herd match count, so it
                    // stays false when the herd has matches even if all of them were removed.
                    var cowIndexList = validSearchValue ? _herdService.GetCows(1, 25, findBy, GetPatternToSearch()) : new List<CowIndex>();
                    var cows = cowIndexList.Select(c => GetWorklistAnimalViewModelFromWorklistsAnimalsList(c, _herdService.GetIdentifierValue(c.DairyCowId))).Where(a => a != null).ToList(); ;
                    ResultsNotFound = cowIndexList.Count == 0;
                    if (DeviceInfo.Platform == DevicePlatform.iOS)
                        Task.Delay(400);
                    SearchSource.ReplaceWith(cows);
                }
                catch (Exception)
                {
                    SearchSource.ReplaceWith(new List<WorklistAnimalViewModel>());
                }
            }
            else
            {
                // Without write access, only the local worklist animals are filtered, by the
                // identifier type currently selected. EID and reverse device ID use prefix
                // matching after special characters and leading zeros are removed from both sides,
                // so "000123" matches "123-45". The other identifier types need an exact match. An
                // identifier type not listed here gives an empty result.
                IList<WorklistAnimalViewModel> cows = new List<WorklistAnimalViewModel>();
                var filterItemDefinition = GetCurrentIdentifierSelected;
                if (GetCurrentIdentifierSelected.StandardItemNumber == (int)NationalItemType.StandardRegistrationEID)
                    cows = _searchSource.Where(s => s.EIDSearch.RemoveSpecialCharacters().RemoveLeadingZeros().StartsWithOrdinal(findBy.RemoveSpecialCharacters().RemoveLeadingZeros()))
                        .Select(c => CreateWorklistAnimalViewModelFromCowIndex(new CowIndex{DairyCowId = c.WorklistCow.DairyCowId,SourceFarm = c.WorklistCow.SourceFarm, SourceFarmId = c.WorklistCow.SourceFarmId},GetIdentifyValue(c.WorklistCow.DairyCowId))).ToList();
                else if (GetCurrentIdentifierSelected.StandardItemNumber == (int)NationalItemType.ReverseRegistrationDeviceID)
                    cows = _searchSource.Where(s => s.RDSearch.RemoveSpecialCharacters().RemoveLeadingZeros().StartsWithOrdinal(findBy.RemoveSpecialCharacters().RemoveLeadingZeros()))
                        .Select(c => CreateWorklistAnimalViewModelFromCowIndex(new CowIndex { DairyCowId = c.WorklistCow.DairyCowId, SourceFarm = c.WorklistCow.SourceFarm, SourceFarmId = c.WorklistCow.SourceFarmId }, GetIdentifyValue(c.WorklistCow.DairyCowId))).ToList();
                else if (GetCurrentIdentifierSelected.StandardItemNumber == (int)NationalItemType.OfficialVisualTagID)
                    cows = _searchSource.Where(s => s.OTSearch.Equals(findBy))
                        .Select(c => CreateWorklistAnimalViewModelFromCowIndex(new CowIndex{DairyCowId = c.WorklistCow.DairyCowId, SourceFarm = c.WorklistCow.SourceFarm, SourceFarmId = c.WorklistCow.SourceFarmId},GetIdentifyValue(c.WorklistCow.DairyCowId))).ToList();
                else if (GetCurrentIdentifierSelected.StandardItemNumber == (int)NationalItemType.CowReplacementNumber)
                    cows = _searchSource.Where(s => s.CRNSearch.Equals(findBy))
                        .Select(c => CreateWorklistAnimalViewModelFromCowIndex(new CowIndex{DairyCowId = c.WorklistCow.DairyCowId, SourceFarm = c.WorklistCow.SourceFarm, SourceFarmId = c.WorklistCow.SourceFarmId},GetIdentifyValue(c.WorklistCow.DairyCowId))).ToList();
                else if (GetCurrentIdentifierSelected.StandardItemNumber == (int)NationalItemType.ProducerTagNumber)
                    cows = _searchSource.Where(s => s.PTSearch.Equals(findBy))
                        .Select(c => CreateWorklistAnimalViewModelFromCowIndex(new CowIndex{DairyCowId = c.WorklistCow.DairyCowId,SourceFarm = c.WorklistCow.SourceFarm, SourceFarmId = c.WorklistCow.SourceFarmId},GetIdentifyValue(c.WorklistCow.DairyCowId))).ToList();
                else if (GetCurrentIdentifierSelected.StandardItemNumber == (int)NationalItemType.SecondaryNumber)
                    cows = _searchSource.Where(s => s.SNSearch.Equals(findBy))
                        .Select(c => CreateWorklistAnimalViewModelFromCowIndex(new CowIndex{DairyCowId = c.WorklistCow.DairyCowId, SourceFarm = c.WorklistCow.SourceFarm, SourceFarmId = c.WorklistCow.SourceFarmId},GetIdentifyValue(c.WorklistCow.DairyCowId))).ToList();
                ResultsNotFound = cows.Count == 0;
                SearchSource.ReplaceWith(cows);
            }
        }

        /// <summary>
        /// Returns the worklist animal with the same cow number, marked with the current search
        /// text and write access. If no animal matches, `FirstOrDefault` returns null and the first
        /// assignment throws. The catch then reports the exception and returns null, and the caller
        /// filters that null out.
        /// </summary>
        WorklistAnimalViewModel GetWorklistAnimalViewModelFromWorklistsAnimalsList(CowIndex c, string displayIdenfityNumber)
        {
            try
            {
                var animal = _searchSource.FirstOrDefault(wa => wa.CowNumber == c.CowNumber);
                animal.DisplayIdenfityNumber = displayIdenfityNumber;
                animal.SearchBy = SearchBy;
                animal.ShowAddAnimalsLabels = HasWriteAccess;
                return animal;
            }
            catch (Exception ex)
            {
                DiagnosticsHelper.Instance?.ProcessException(ex);
                return null;
            }
        }

        /// <summary>
        /// Builds a new row from herd data: the cow record, for its pen number, and its locally
        /// stored items. A null item list becomes an empty one. The worklist's displayed and
        /// referenced items come from the current list when there is one. Any failure, such as a
        /// missing cow or pen, is reported to diagnostics and gives null.
        /// </summary>
        WorklistAnimalViewModel CreateWorklistAnimalViewModelFromCowIndex(CowIndex cowIndex, string displayIdenfityNumber)
        {
            try
            {
                var cow = _herdService.GetCow(cowIndex.DairyCowId);
                var cowItems = _herdService.GetCowItemsFromLocalStorage(cowIndex.DairyCowId);

                return new WorklistAnimalViewModel(NavigationService, new CowIndexViewModel(cowIndex, _herdService.DotIdFactor, NavigationService.CurrentDairy.BnameEnabled, GetSourceFarmName(cowIndex.SourceFarmId), _herdService.ReverseDotId), 
                                new WorklistCow
                                {
                                    DairyCowId = cowIndex.DairyCowId,
                                    CowNumber = cowIndex.CowNumber,
                                    PenNumber = (int)cow.Pen.PenNumber,
                                    Items = (List<CowItem>)cowItems ?? new List<CowItem>()
                                }, 
                                0, _herdService.DotIdFactor, NavigationService.CurrentList?.Worklist.DisplayedItems, NavigationService.CurrentList?.Worklist.ReferencedItems, _eventsDefinitions, _itemDefinitions)
                                {DisplayIdenfityNumber = displayIdenfityNumber, ShowAddAnimalsLabels = HasWriteAccess, SearchBy = SearchBy};
            }
            catch (Exception ex)
            {
                DiagnosticsHelper.Instance?.ProcessException(ex);
                return null;
            }
        }

        /// <summary>
        /// Clears the search text stored on the animal before putting it into history, so a history
        /// entry does not carry the old query. The history helper is given a limit of 5 entries.
        /// </summary>
        void SaveHistory(WorklistAnimalViewModel cow)
        {
            cow.SearchBy = string.Empty;
            _searchHistory = _searchHistory.AddOrReplaceWithLimit(cow, 5);
        }

        /// <summary>
        /// Rebuilds the result list from the history entries. It updates each entry in place with
        /// the current identifier display value, the selected identifier name and the write-access
        /// flag, so entries saved under other settings show current values.
        /// </summary>
        private void InitializeSearchHistory()
        {
            SearchResults.Clear();
            SearchResults.ReplaceWith(
                _searchHistory.Select(x =>
                {
                    x.DisplayIdenfityNumber = GetIdentifyValue(x.Index);
                    x.SelectedIdentifier = GetCurrentIdentifierSelected.Name;
                    x.ShowAddAnimalsLabels = HasWriteAccess;
                    return x;
                }).ToList()
            );
        }

        /// <summary>
        /// Setting the same value again returns early, so no notifications fire and no new search
        /// starts. SearchTitle is notified too because it depends on this text.
        /// </summary>
        public string SearchBy
        {
            get => _searchBy;
            set
            {
                if (_searchBy == value) return;
                _searchBy = value;
                RaisePropertyChanged(nameof(SearchBy));
                RaisePropertyChanged(nameof(SearchTitle));
                OnSearchCriteriaChanged(value);
            }
        }

        /// <summary>
        /// ViewAppearing raises UnSelectTodoItemEvent, UnSelectDoneItemEvent and
        /// SelectDoneItemEvent to tell subscribers which list keeps a selection. The other events
        /// are declared for subscribers of this view model.
        /// </summary>
        public event EventHandler MarkedDone;

        public event EventHandler UndoItemEvent;

        public event EventHandler AddedAnimal;

        public event EventHandler MarkedQueue;

        public event EventHandler UpdateQueue;

        public event EventHandler UnSelectItemEvent;

        public event EventHandler SelectDoneItemEvent;

        public event EventHandler UnSelectDoneItemEvent;

        public event EventHandler UnSelectTodoItemEvent;

        public event EventHandler ScannedAnimalNotFound;

        public event EventHandler HideNotFound;

        public event EventHandler GoToGridViewEvent;
        public event EventHandler GoToListViewEvent;
        public event EventHandler DoneAnimalEvent;
        public event EventHandler OnRefreshEvent;

        #region Commands
        public IMvxAsyncCommand BackCommand { get; }
        public ICommand GoToHelpDocumentationCommand { get; }
        public IMvxAsyncCommand<EventItemChangeViewModel> SelectEventCommand { get; }
        public IMvxCommand<WorklistAnimalViewModel> SelectAnimalCommand { get; }

        public MvxAsyncCommand TouchSelectedCow { get; }
        public IMvxAsyncCommand MarkAnimalDoneCommand { get; }
        public IMvxAsyncCommand MarkAnimalQueuedCommand { get; }
        public IMvxAsyncCommand UndoCommand { get; }
        public MvxCommand AddAnimalCommand { get; }
        public IMvxCommand<EventEntryItemViewModel> AddEventCommand { get; }
        public MvxCommand SearchCowCommand { get; }
        public ICommand DisableSearchCowCommand { get; }
        public IMvxAsyncCommand ToggleRfidCommand { get; }

        #endregion

        /// <summary>
        /// Undo action for an animal in the done list; the user-action wrapper is used here as a
        /// property.
        /// </summary>
        public IUserAction<WorklistAnimalViewModel> UndoDoneAction { get; }

        public WorklistPenViewModel WorklistPen { get; private set; }

        public MvxObservableCollection<WorklistAnimalViewModel> ToDoAnimals { get; }

        public MvxObservableCollection<WorklistAnimalViewModel> DoneAnimals { get; }

        public MvxObservableCollection<WorklistAnimalViewModel> QueuedAnimals { get; }

        public MvxObservableCollection<EventEntryItemViewModel> EventsOptions { get; }

        public MvxObservableCollection<EventItemChangeViewModel> AddedEvents { get; }

        public MvxObservableCollection<WorklistAnimalViewModel> SearchSource { get; }

        /// <summary>
        /// The setter raises no property change, so bound views do not see a new value unless
        /// another notification refreshes them.
        /// </summary>
        public bool DisableActions
        {
            get => _disableActions;
            private set
            {
                _disableActions = value;
            }
        }

        #region Properties
        /// <summary>
        /// Counts done-list animals whose status is Queued.
        /// </summary>
        public int QueueCount => DoneAnimals.Where(a => a.Status == ChangeStatus.Queued).Count();

        /// <summary>
        /// Counts done-list animals whose status is neither Queued nor Delivered.
        /// </summary>
        public int DeliveredCount => DoneAnimals.Where(a => a.Status != ChangeStatus.Queued && a.Status != ChangeStatus.Delivered).Count();

        public bool HasWriteAccess => NavigationService.CurrentDairyWriteAccess;

        /// <summary>
        /// Reads the selected animal without a null check, so it needs an animal to be selected.
        /// </summary>
        public bool ShowEventList => SelectedAnimal.HasWriteAccess && SelectedAnimal.ShowEventGrid && SelectedAnimal.HasAddedEvents;
      
        /// <summary>
        /// The setter keeps the navigation service's current animal in step with the selection.
        /// This is skipped when `FromUndoAction` is set, so an undo does not replace the current
        /// animal.
        /// </summary>
        public WorklistAnimalViewModel SelectedAnimal
        {
            get => _selectedAnimal;
            set
            {
                _selectedAnimal = value;

                // A hospital-list animal that differs from the current animal opens the hospital
                // details screen. `HospitalModalDisplayed` makes sure it opens only once until
                // ViewAppearing resets the flag.
                if (_selectedAnimal != null && _selectedAnimal.IsHospitalListAnimal && _selectedAnimal.CowNumber != NavigationService.CurrentWorlistAnimal?.CowNumber && !FromUndoAction)
                {
                    NavigationService.CurrentWorlistAnimal = _selectedAnimal;
                    UpdateCurrentCow();
                    if (!HospitalModalDisplayed)
                    {
                        HospitalModalDisplayed = true;
                        NavigationService.Navigation.Navigate<HospitalAnimalDetailsViewModel, WorklistAnimalsViewModel>(this);
                    }
                }

                // Vet, hospital and event list animals show their event changes. Only vet-list
                // animals need SetupEvents first.
                if (_selectedAnimal != null && (_selectedAnimal.IsVetListAnimal || _selectedAnimal.IsHospitalListAnimal || _selectedAnimal.IsEventListAnimal))
                {
                    if (_selectedAnimal.IsVetListAnimal) SetupEvents();
                    AddedEvents.ReplaceWith(_selectedAnimal.EventChanges);
                    _selectedAnimal.StringEvents = _selectedAnimal.StringEvents;
                }

                if (!FromUndoAction)
                {
                    NavigationService.CurrentWorlistAnimal = _selectedAnimal;
                    UpdateCurrentCow();
                }
                // The header title and value come from the vet code only for vet-list animals.
                // With no selection or another list type they are empty.
                TitleHeader = (SelectedAnimal != null && SelectedAnimal.IsVetListAnimal) ? SelectedAnimal?.TitleVetCode : string.Empty;
                ValueHeader = (SelectedAnimal != null && SelectedAnimal.IsVetListAnimal) ? SelectedAnimal?.ValueVetcode : string.Empty;
                // Notifies every property derived from the selected animal, because none of them
                // raise their own changes when the selection moves.
                RaisePropertyChanged("SelectedAnimal");
                RaisePropertyChanged("SelectedAnimalItemCount");
                RaisePropertyChanged("TitleHeader");
                RaisePropertyChanged("ValueHeader");
                RaisePropertyChanged("AddedEvents");
                RaisePropertyChanged("ShowEventList");
                RaisePropertyChanged("HasAddedEvents");
                RaisePropertyChanged("ShowNoEventsAddedLabel");
                if (_selectedAnimal != null) _selectedAnimal.StringEvents = _selectedAnimal.StringEvents;
            }
        }

        public int ActiveList { get; set; }

        public bool ResultsNotFound
        {
            get => _resultsNotFound;
            set
            {
                _resultsNotFound = value;
                RaisePropertyChanged("ResultsNotFound");
            }
        }

        public bool ShowAddAnimalButton
        {
            get => _showAddAnimalButton;
            set
            {
                _showAddAnimalButton = value;
                RaisePropertyChanged("ShowAddAnimalButton");
            }
        }

        public string SearchingOn
        {
            get => _searchingOn;
            set
            {
                _searchingOn = value;
                RaisePropertyChanged("SearchingOn");
            }
        }

        public PenCorrectionCow PenCorrectionCow
        {
            get => _penCorrectionCow;
            set
            {
                _penCorrectionCow = value;
                RaisePropertyChanged("PenCorrectionCow");
            }
        }

        public string CurrentPenNumber
        {
            get => _currentPenNumber;
            set
            {
                _currentPenNumber = value;
                RaisePropertyChanged("CurrentPenNumber");
            }
        }

        public bool SearchMode
        {
            get => _searchMode;
            set
            {
                _searchMode = value;
                RaisePropertyChanged("SearchMode");
            }
        }

        public bool CameFromEvetSection
        {
            get => _cameFromEvetSection;
            set
            {
                _cameFromEvetSection = value;
                RaisePropertyChanged("CameFromEvetSection");
            }
        }

        public bool HasQueueAnimals => NavigationService.CurrentList?.ListType == WorklistType.Queued && QueuedAnimals.Count > 0;

        /// <summary>
        /// Recomputes the add-animal button whenever the missing cow number changes. For example,
        /// "123" with write access shows it, while an empty value or read-only access hides it.
        /// </summary>
        public string CowNumberNotFound
        {
            get => _cowNumberNotFound;
            set
            {
                _cowNumberNotFound = value;
                ShowAddAnimalButton = HasWriteAccess && !string.IsNullOrEmpty(value);
                RaisePropertyChanged("CowNumberNotFound");
            }
        }

        /// <summary>
        /// Gives 0 when no animal is selected.
        /// </summary>
        public int SelectedAnimalItemCount => SelectedAnimal?.ItemsDisplayed.Count ?? 0;
        #endregion

        /// <summary>
        /// Order matters here: LoadWorklist fills `_itemDefinitions`, which the registration EID
        /// lookup on the last line reads.
        /// </summary>
        public override void Prepare(WorklistPenViewModel parameter)
        {
            WorklistPen = parameter;
            CurrentPenNumber = WorklistPen.PenNumber.ToString();
            ToggleGridView();
            LoadWorklist();

            _standardItemEid = _itemDefinitions.FirstOrDefault(x => x.StandardItemNumber == (int)NationalItemType.RegistrationEID);
        }

        public override async void ViewAppearing()
        {
            // Reset so that selecting a hospital animal can open its details screen again after
            // returning to this screen.
            HospitalModalDisplayed = false;
            base.ViewAppearing();
            // Nothing else attaches the reader and the tag assignment to this screen.
            AttachScanner();

            // Skipped while the event warning dialog is open, so the selection and lists made
            // before the dialog stay in place.
            if (!_modalDisplayed)
            {
                SelectedAnimal = null;

                if (ErrorMessageBox != null) ErrorMessageBox.ContinueAction = false;
                if (CustomerNotificationProvider.ProcessingWorkListCustomerNotification) return;
                RefreshVisibleAnimals();

                // Each index branch tells subscribers which list to deselect. The to-do list
                // clears both selections; the done and queue lists clear only the to-do selection.
                ActiveList = NavigationService.CurrentList != null ? NavigationService.CurrentList.ActiveList : -1;

                if (ActiveList == NavigationService.CurrentList.ToDoIndex)
                {
                    UnSelectTodoItemEvent?.Invoke(this, new EventArgs());
                    UnSelectDoneItemEvent?.Invoke(this, new EventArgs());
                }
                else if (ActiveList == NavigationService.CurrentList.DoneIndex||ActiveList == NavigationService.CurrentList.QueueIndex)
                {
                    UnSelectTodoItemEvent?.Invoke(this, new EventArgs());
                }

                // The done list is sorted on a worker thread, and the collection is then replaced
                // after the await.
                if (ActiveList == NavigationService.CurrentList.DoneIndex)
                {
                    SelectDoneItemEvent?.Invoke(this, new EventArgs());
                    var sortedDoneList = await Task.Run(() => SortDoneListByStatus());

                    DoneAnimals.ReplaceWith(sortedDoneList);
                }
                else if (ActiveList == NavigationService.CurrentList.ToDoIndex)
                {
                    // On Android the to-do list is rebuilt inside the `_asyncProcessingAnimalList`
                    // flag. Then any queued list buffered while away is applied, followed by any
                    // single animal buffered for the queue. Each buffer is set to null after use,
                    // so it is applied only once.
                    if (DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        _asyncProcessingAnimalList = true;
                        ToDoAnimals.ReplaceWith(GetAnimalList().ToList());
                        _asyncProcessingAnimalList = false;

                        if (_queuedBuffer != null)
                        {
                            ReBuildListWithBuffer(_queuedBuffer);
                            QueuedAnimals.ReplaceWith(_queuedBuffer);
                            if (ErrorMessageBox != null) ErrorMessageBox.RefreshList = true;
                            _queuedBuffer = null;
                        }

                        if (_addedToQueuedBuffer != null)
                        {
                            var newBuffer = new List<WorklistAnimalViewModel>(QueuedAnimals);
                            newBuffer.Add(_addedToQueuedBuffer);
                            QueuedAnimals.ReplaceWith(newBuffer);
                            _addedToQueuedBuffer = null;
                        }
                        QueuedAnimals.SetVisibleWhenEmpty();
                    }
                    else
                    {
                        ToDoAnimals.ReplaceWith(GetAnimalList());
                    }
                    SelectTodoItem();

                }else if(ActiveList == NavigationService.CurrentList.QueueIndex)
                {
                    UnSelectDoneItemEvent?.Invoke(this, new EventArgs());
                    QueuedAnimals.ReplaceWith(await GetQueuedAnimalList());
                    SelectTodoItem();
                }
                QueuedAnimals.SetVisibleWhenEmpty();

                // Refreshes each queued animal's identifier display so it follows the identifier
                // currently selected.
                foreach (var u in QueuedAnimals)
                    u.DisplayIdenfityNumber = GetIdentifyValue(u.Index);
            }
        }
    }
}
