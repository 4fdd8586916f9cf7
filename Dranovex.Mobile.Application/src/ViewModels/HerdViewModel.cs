/*
 * Shows the dairy's herd as a searchable list of cows and lets the user open a cow card, open
 * filters or start adding an animal. The cows come from the navigation service's FilteredHerd.
 * Typing into CowNumberFilter goes through a debounced call to OnSearch, which narrows that list
 * by the selected identity filter and writes the match into Cows. Changes to FilteredHerd reset
 * Cows to the whole filtered list. Handlers attached to the navigation service in the constructor
 * are detached in ViewDestroy. Scannable and assignable items are refreshed on Initialize and
 * again when the view disappears.
 */
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using NodaTime;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Linq;
using Dranovex.Api.Shared.Models;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Messages;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Notifications;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Herd;
using IdentificationType = Dranovex.Mobile.Data.Entities.IdentificationType;

namespace Dranovex.Mobile.Application.ViewModels
{
    /// <summary>
    /// TotalAnimals counts the whole herd, while CurrentAnimals counts the rows shown after
    /// filtering and searching.
    /// </summary>
    public class HerdViewModel : BaseViewModel, IExtendedMvxPagedViewModel
    {
        private readonly IHerdService _herdService;
        private readonly INotificationHelper _notificationHelper;
        /// <summary>
        /// Built from OnSearch through the helper's Debounce with an argument of 50, and used only
        /// by the CowNumberFilter setter.
        /// </summary>
        private readonly Action<string> _debouncedSearch;
        private int _totalAnimals;
        private int _filtersCount;
        private string _cowNumberFilter;
        private int _currentAnimals;
        private bool _modalDisplayed = false;

        /// <summary>
        /// Any exception here is logged and swallowed, so the instance can be left partly built,
        /// for example without commands or options.
        /// </summary>
        public HerdViewModel(IMorpheusNavigationService navigationService, INotificationHelper notificationHelper, IHerdService herdService)
        {
            try
            {
                NavigationService = navigationService;
                NavigationService.FirebaseTracker.AddLog("HerdViewModel - Loading dependencies", PriorityLevel.Trace, Tags.Trace);
                _notificationHelper = notificationHelper;
                APIClientService = _herdService = herdService;
                // Cows starts from a list copied out of FilteredHerd, so later changes to
                // FilteredHerd reach it only through OnFilteredHerdOnCollectionChanged or
                // OnSearch. It is empty when FilteredHerd is null.
                Cows = new MorpheusObservableCollection<CowIndexViewModel>(NavigationService?.FilteredHerd?.ToList());
                TotalAnimals = NavigationService?.Herd?.Count ?? 0;

                SelectCowCommand = new MvxAsyncCommand<CowIndexViewModel>(SelectCowCommandExecuteAsync);
                SelectAnimalFilterCommand = new MvxCommand<CowIdentityFilter>(SelectIdentifyFilterCommandExecuteAsync);
                GoToFiltersCommand = new MvxAsyncCommand(GoToFiltersCommandExecuteAsync);
                _debouncedSearch = Dranovex.Mobile.Application.Helpers.TaskExtensions.Debounce<string>(OnSearch, 50);

                // Removing before adding keeps one subscription if the same handler is already
                // attached.
                NavigationService.AddedNewAnimal -= AddedNewAnimal;
                NavigationService.AddedNewAnimal += AddedNewAnimal;

                if (NavigationService.FilteredHerd != null)
                {
                    NavigationService.FilteredHerd.CollectionChanged -= OnFilteredHerdOnCollectionChanged;
                    NavigationService.FilteredHerd.CollectionChanged += OnFilteredHerdOnCollectionChanged;
                }

                SelectNewAnimalItemCommand = new MvxAsyncCommand<HerdOptionItemViewModel>(SelectNewAnimalItemCommandAsync);
                NewAnimalOptions = new ObservableCollection<HerdOptionItemViewModel>();
                GetIdentifyFilters();
                // Adds one option item per HerdOptions value, in the enum's declared order.
                Enum.GetValues(typeof(HerdOptions)).OfType<HerdOptions>().ToList().ForEach(options => NewAnimalOptions.Add(new HerdOptionItemViewModel(options)));
            }
            catch (Exception ex)
            {
                DiagnosticsHelper.Instance.ProcessException(ex);
                if (_herdService == null)
                    NavigationService.FirebaseTracker.AddLog("HerdService = null", PriorityLevel.Error, Tags.Error);
                if (NavigationService == null)
                    NavigationService?.FirebaseTracker.AddLog("NavigationService = null", PriorityLevel.Error, Tags.Error);
                NavigationService?.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
            }
        }

        /// <summary>
        /// Despite its name this runs synchronously. It applies the chosen identifier, then
        /// searches again with the current text so the list and its display values follow the new
        /// identifier.
        /// </summary>
        private void SelectIdentifyFilterCommandExecuteAsync(CowIdentityFilter filter)
        {
            SelectSpecificFilter(filter);
            OnSearch(CowNumberFilter);
        }

        #region Properties

        public string PagedViewId => "HerdViewModel";
        public ObservableCollection<HerdOptionItemViewModel> NewAnimalOptions { get; }
        public IMvxCommand<HerdOptionItemViewModel> SelectNewAnimalItemCommand { get; }
        public ICommand SelectAnimalFilterCommand { get; }
        public bool HasWriteAccess => NavigationService.CurrentDairyWriteAccess;

        public string Title => LocalizedResources.Navigation_Herd;
        public MvxAsyncCommand<CowIndexViewModel> SelectCowCommand { get; }
        public ICommand GoToFiltersCommand { get; }
        public MorpheusObservableCollection<CowIndexViewModel> Cows { get; set; }

        public int TotalAnimals
        {
            get => _totalAnimals;
            set
            {
                _totalAnimals = value;
                RaisePropertyChanged();
            }
        }

        public int FiltersCount
        {
            get => _filtersCount;
            set
            {
                _filtersCount = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Count is not set or read anywhere in this class.
        /// </summary>
        public int Count { get; set; }

        public string CowNumberFilter
        {
            get => _cowNumberFilter;
            set
            {
                // An unchanged value returns early, so setting the same text twice does not search
                // twice. The setter never raises PropertyChanged.
                if (_cowNumberFilter == value) return;
                _cowNumberFilter = value;

                // The debounced search is started on the thread pool, and the task is handed to
                // UnwrapExceptionOnMainThread with AsyncDispatcher.
                Task.Run(() => _debouncedSearch.Invoke(value)).UnwrapExceptionOnMainThread(AsyncDispatcher);
            }
        }

        public bool BnameEnabled => NavigationService.CurrentDairy.BnameEnabled;
        public int CurrentAnimals
        {
            get
            {
                return _currentAnimals;
            }
            set
            {
                _currentAnimals = value;
                RaisePropertyChanged();
            }
        }

        public bool EnableAddAnimal => HasWriteAccess && NavigationService.CurrentDairy.EnableAddAnimal;

        #endregion
        #region Bindable commands

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            GetIdentifyFilters();
            // Uses the user's saved identifier, or the first available one if none is saved; with
            // neither, none is selected.
            var identityFilter = NavigationService.CurrentUser.CurrentIdentityFilter ?? IdentityFilters.FirstOrDefault();
            if (identityFilter != null) SelectIdentifyFilterCommandExecuteAsync(identityFilter);
            // Refreshes the herd total every time the view appears, because the herd can change
            // while the view is hidden. It is 0 when Herd is null.
            TotalAnimals = NavigationService?.Herd?.Count ?? 0;
        }

        public override async void ViewAppeared()
        {
            base.ViewAppeared();
            TotalAnimals = NavigationService?.Herd?.Count ?? 0;
            // async void, so the base lifecycle call has already returned before the queue is
            // sent. Failures go through RunSafe.
            await RunSafe((() => _herdService.SendDairyCowsCreatedQueueAsync(NavigationService.CurrentDairySummary.Id)));
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Falls back to dairy id 0 when there is no current dairy summary.
            await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? default(ulong));
        }

        public override void ViewDisappeared()
        {
            // The refresh runs without being awaited, so base.ViewDisappeared runs before it
            // finishes.
            Task.Run(async () => await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? default(ulong))
         );
            base.ViewDisappeared();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            NavigationService.AddedNewAnimal -= AddedNewAnimal;
            // Unsubscribes the handlers added in the constructor, so the navigation service and the
            // FilteredHerd collection no longer refer to this instance. This line assumes
            // FilteredHerd is not null.
            NavigationService.FilteredHerd.CollectionChanged -= OnFilteredHerdOnCollectionChanged;
        }
       
        /// <summary>
        /// An empty or null id shows the generic add-animal error instead of the success notice.
        /// </summary>
        private void AddedNewAnimal(object sender, string addedAnimalId)
        {
            if (!string.IsNullOrEmpty(addedAnimalId))
                _notificationHelper.ShowAnimalAddedNofification(addedAnimalId);
            else
                _notificationHelper.ShowErrorNotification(LocalizedResources.Misc_Animal_Added_Error);
        }

        private async Task SelectCowCommandExecuteAsync(CowIndexViewModel selectedCow)
        {
            try
            {
                // Rows without an Index are ignored, because the fetch needs Index.DairyCowId.
                if (selectedCow != null && selectedCow.Index != null)
                {
                    NavigationService.IdentificationType = IdentificationType.HerdScreen;
                    // Any null on the dairy id path fails the cast to ulong, and the catch below
                    // logs it.
                    var cow = await this.RunSafe(() => _herdService.FetchCowAsync((ulong)NavigationService.CurrentDairy?.Model?.Id, selectedCow.Index.DairyCowId));
                    if (cow != null)
                    {
                        await this.RaisePropertyChanged(() => SelectCowCommand);
                        // The source farm name is taken from the list row and copied onto the
                        // fetched cow.
                        cow.SourceFarmName = selectedCow.SourceFarmName;
                        NavigationService.FirebaseTracker?.AddLog($"{nameof(HerdViewModel)} - Selected cow - CowId: {cow.Id} - CowNumber: {cow.CowNumber} - PenId: {cow.Pen.Id}", PriorityLevel.Trace, Tags.Trace);
                        // The data source, identification type and current cow are all set before
                        // navigating to the cow card.
                        NavigationService.DataSourceCowcard = DataSourceType.Local;
                        NavigationService.CurrentCow = new CowViewModel(cow, _herdService);
                        await NavigationService.Navigation.Navigate<CowCardViewModel>();
                    }
                }
            }
            catch (Exception ex)
            {
                DiagnosticsHelper.Instance?.ProcessException(ex);
                NavigationService?.FirebaseTracker?.LogException(ex, NavigationService?.GetExceptionInfo());
            }
        }

        private async Task GoToFiltersCommandExecuteAsync()
        {
            await NavigationService.Navigation.Navigate<HerdFilterViewModel>();
        }

        /// <summary>
        /// Commas become dots first, so "12,5" is matched as "12.5". Each branch keeps every cow
        /// when the text is blank. Items are not copied: SearchBy, DisplayIdenfityNumber and
        /// SelectedIdentifier are written onto the shared FilteredHerd objects. If no branch
        /// matches the selected identifier, the result stays empty, so Cows is cleared and
        /// CurrentAnimals becomes 0.
        /// </summary>
        private void OnSearch(string filterBy)
        {
            filterBy = filterBy?.Replace(",", ".");
            if (NavigationService.CurrentUser.CurrentIdentityFilter == null)
                NavigationService.CurrentUser.CurrentIdentityFilter = IdentityFilters[0];
            var filterItemDefinition = GetCurrentIdentifierSelected;

            IList<CowIndexViewModel> result = new List<CowIndexViewModel>();
            if (GetCurrentIdentifierSelected.StandardItemNumber == (int)StandardItemNumber.ID)
            {
                // This is a prefix match on the number text: "12" matches 12 and 123 but not 312.
                // When DotIdFactor is above 0, the formatted DisplayCowNumber is matched instead
                // of CowNumber.
                result = NavigationService.FilteredHerd.Where(c => (string.IsNullOrWhiteSpace(filterBy)) || (_herdService.DotIdFactor > 0 ? c.DisplayCowNumber?.StartsWith(filterBy) == true : c.CowNumber.ToString().StartsWith(filterBy))).Select(c =>
                {
                    c.SearchBy = filterBy;
                    // The dotted display is used only when DotIdFactor is above 0 and the default
                    // identifier is also ID. Otherwise the plain CowNumber is shown.
                    c.DisplayIdenfityNumber = _herdService.DotIdFactor > 0 && GetCurrentIdentifierByDefault.StandardItemNumber == (int)StandardItemNumber.ID ?
                                              c.DisplayCowNumber?.ToString() ?? "-" : c.CowNumber.ToString() ?? "-";
                    c.SelectedIdentifier = filterItemDefinition.Name;
                    return c;
                }).ToList();
            }//cowname 
            else if (GetCurrentIdentifierSelected.StandardItemNumber == (int)StandardItemNumber.BNAME)
            {
                // The name match is a case-insensitive prefix, so "bel" matches "Bella". Cows with
                // blank names are excluded whenever search text is given.
                result = NavigationService.FilteredHerd.Where(c => (string.IsNullOrWhiteSpace(filterBy)) || (!string.IsNullOrWhiteSpace(c.CowName) && c.CowName.ToLower().StartsWith(filterBy.ToLower()))).Select(c =>
                {
                    c.SearchBy = filterBy;
                    c.DisplayIdenfityNumber = c.CowName;
                    c.SelectedIdentifier = filterItemDefinition.Name;
                    return c;
                }).ToList();
            }//isoid
            else if (GetCurrentIdentifierSelected.StandardItemNumber == (int)StandardItemNumber.REG)
            {
                // IsoId is matched anywhere in the value, not only at the start. Case is ignored.
                result = NavigationService.FilteredHerd.Where(c => (string.IsNullOrWhiteSpace(filterBy)) || (!string.IsNullOrWhiteSpace(c.Index.IsoId) && c.Index.IsoId.ToLower().Contains(filterBy.ToLower()))).Select(c =>
                {
                    c.SearchBy = filterBy;
                    c.DisplayIdenfityNumber = c.Index.IsoId;
                    c.SelectedIdentifier = filterItemDefinition.Name;
                    return c;
                }).ToList();
            }//TagNumbe
            else if (GetCurrentIdentifierSelected.StandardItemNumber == (int)StandardItemNumber.CNTL)
            {
                // Control numbers are matched as a text prefix. A missing control number never
                // matches non-blank text.
                result = NavigationService.FilteredHerd.Where(c => (string.IsNullOrWhiteSpace(filterBy)) || (!string.IsNullOrWhiteSpace(c.Index.ControlNumber?.ToString()) && c.Index.ControlNumber.ToString().ToLower().StartsWith(filterBy.ToLower()))).Select(c =>
                {
                    c.SearchBy = filterBy;
                    // A control number of 0 is shown as "-".
                    c.DisplayIdenfityNumber = c.Index.ControlNumber == 0 ? "-" : c.Index.ControlNumber?.ToString();
                    c.SelectedIdentifier = filterItemDefinition.Name;
                    return c;
                }).ToList();
            }//ElecId
            else if (GetCurrentIdentifierSelected.StandardItemNumber == (int)StandardItemNumber.EID)
            {
                // Electronic ids are matched anywhere in the value, ignoring case, like IsoId.
                result = NavigationService.FilteredHerd.Where(c => (string.IsNullOrWhiteSpace(filterBy)) || (!string.IsNullOrWhiteSpace(c.Index.ElectronicId) && c.Index.ElectronicId.ToLower().Contains(filterBy.ToLower()))).Select(c =>
                {
                    c.SearchBy = filterBy;
                    c.DisplayIdenfityNumber = c.Index.ElectronicId;
                    c.SelectedIdentifier = filterItemDefinition.Name;
                    return c;
                }).ToList();
            }//VisibleId
            else if (GetCurrentIdentifierSelected.StandardItemNumber == (int)StandardItemNumber.VISID)
            {
                result = NavigationService.FilteredHerd.Where(c => (string.IsNullOrWhiteSpace(filterBy)) || (!string.IsNullOrWhiteSpace(c.Index.VisibleId) && c.Index.VisibleId.ToLower().StartsWith(filterBy.ToLower()))).Select(c =>
                {
                    c.SearchBy = filterBy;
                    c.DisplayIdenfityNumber = c.Index.VisibleId;
                    c.SelectedIdentifier = filterItemDefinition.Name;
                    return c;
                }).ToList();
            }

            // CurrentAnimals is set before the rows are swapped in, so the count and the list
            // change together.
            CurrentAnimals = result.Count;
            Cows.ReplaceWith(result);
        }

        /// <summary>
        /// Any change to FilteredHerd, such as applied filters, shows the whole filtered list and
        /// ignores the current search text. FiltersCount is also updated from AppliedFilters.
        /// </summary>
        private void OnFilteredHerdOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CurrentAnimals = NavigationService.FilteredHerd.Count;
            Cows.ReplaceWith(NavigationService.FilteredHerd);
            FiltersCount = NavigationService.AppliedFilters.Count;
        }

        /// <summary>
        /// The chosen option is not inspected: every option opens the same add-animal screen.
        /// </summary>
        private async Task SelectNewAnimalItemCommandAsync(HerdOptionItemViewModel newAnimalOption)
        {
                await NavigationService.Navigation.Navigate<AddAnimalViewModel>();
        }

        #endregion
    }
}
