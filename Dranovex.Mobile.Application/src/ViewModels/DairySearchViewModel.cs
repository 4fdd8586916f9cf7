/*
 * Searches dairies by name for the "find a dairy" page. Each change to SearchBy raises property
 * notifications and sends the text, together with the current AllowSearch value, through the
 * Debounce helper into OnSearch off the UI thread. OnSearch clears the list when the text is
 * empty. Otherwise it checks the connection and fills SearchResults from the service, passing
 * MyDairies, which ViewAppearing loads. Selecting a result loads its profile and image and opens
 * DairyInfoViewModel with the summary/profile pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Notifications;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.Services;
using Xamarin.Essentials;
using IDairyService = Dranovex.Mobile.Domain.Services.Interfaces.IDairyService;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class DairySearchViewModel : BaseViewModel, IExtendedMvxPagedViewModel
    {
        private readonly IDairyService _dairyService;
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IImageService _imageService;
        private readonly Action<string, bool> _debouncedSearch;
        private readonly ISessionManager _sessionManager;
        private readonly INetworkHelper _networkHelper;
        private readonly INotificationHelper _notificationHelper;
        private bool _isBusy;
        /// <summary>
        /// This starts as true, so ResultsFound stays true until a search returns an empty list.
        /// </summary>
        private bool _resultsFound = true;
        private string _searchBy = string.Empty;

        public DairySearchViewModel(IMorpheusNavigationService navigationService, IDairyService dairyService,
            IImageService imageService,
            ISessionManager sessionManager,
            INetworkHelper networkHelper, INotificationHelper notificationHelper)
        {
            _navigationService = navigationService;
            APIClientService =
                _dairyService = dairyService;
            _imageService = imageService;
            _sessionManager = sessionManager;
            _networkHelper = networkHelper;
            _notificationHelper = notificationHelper;
            SearchResults = new MorpheusObservableCollection<DairySummaryViewModel>();
            SelectDairyCommand =
                new MvxAsyncCommand<DairySummaryViewModel>(SelectDairyCommandExecuteAsync);
            // OnSearch is called through Helpers.TaskExtensions.Debounce with 300 as its delay
            // argument, not directly from the SearchBy setter.
            _debouncedSearch = Helpers.TaskExtensions.Debounce<string, bool>(async (dairyName, validSearchValue) =>
                await OnSearch(dairyName, validSearchValue), 300);
        }

        public string Title => LocalizedResources.Navigation_Dairy_FindADairy;

        public string PagedViewId => nameof(DairySearchViewModel);

        public MvxObservableCollection<DairySummaryViewModel> SearchResults { get; }

        public System.Windows.Input.ICommand SelectDairyCommand { get; }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        public bool ResultsFound
        {
            get => _resultsFound;
            set
            {
                _resultsFound = value;
                RaisePropertyChanged(() => ResultsFound);
            }
        }

        public string SearchBy
        {
            get => _searchBy;
            set
            {
                // Setting SearchBy to the value it already has raises no notification and starts
                // no search.
                if (_searchBy == value) return;
                _searchBy = value;
                RaisePropertyChanged(() => SearchBy);
                // AllowSearch is computed from SearchBy, so it is re-announced together with it.
                RaisePropertyChanged(() => AllowSearch);
                OnSearchCriteriaChanged(value);
            }
        }

        /// <summary>
        /// Both null and "" give false, because null?.Length &gt; 0 evaluates to false.
        /// </summary>
        public bool AllowSearch => SearchBy?.Length > 0;

        /// <summary>
        /// This is passed to SearchDairiesAsync with every query. It stays null until the fetch
        /// started in ViewAppearing completes.
        /// </summary>
        public IList<DairySummary> MyDairies { get; private set; }

        /// <summary>
        /// Each time the view appears, the search for the current text runs again, and then all of
        /// the user's dairies are loaded with 0 and int.MaxValue as paging arguments.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            OnSearchCriteriaChanged(SearchBy);
            MyDairies = await _dairyService.GetMyDairiesAsync(_navigationService.CurrentUser.User, 0, int.MaxValue);
        }

        public override void ViewDisappearing()
        {
            _notificationHelper.DismissToastNotification();
            base.ViewDisappearing();
        }

        private void OnSearchCriteriaChanged(string searchBy)
        {
            // AllowSearch is read when this call is made. Task.Run keeps the search off the
            // calling thread, and exceptions are surfaced on the main thread through
            // AsyncDispatcher.
            Task.Run(() => _debouncedSearch(searchBy, AllowSearch)).UnwrapExceptionOnMainThread(AsyncDispatcher);
        }

        private async Task SelectDairyCommandExecuteAsync(DairySummaryViewModel selectedDairy)
        {
            IsBusy = true;
            // When the profile comes back null, nothing navigates and only the busy flag is
            // cleared.
            var profile = await RunSafe(() => _dairyService.GetDairyProfileAsync(selectedDairy.Summary.Id));
            if (profile != null)
            {
                var image = await _imageService.GetImageAsync(profile.ImageUrl, false);
                // The tuple has the same shape as DairyInfoViewModel's Prepare parameter.
                var navigationParameters =
                    (selectedDairy, new DairyProfileViewModel(profile, image));
                await _navigationService.Navigation.Navigate<DairyInfoViewModel, (DairySummaryViewModel,
                    DairyProfileViewModel)>(navigationParameters);
            }

            IsBusy = false;
        }

        private async Task OnSearch(string dairyName, bool validSearchValue)
        {
            // For empty text the list is cleared, and ResultsFound keeps its last value.
            if (!validSearchValue)
            {
                SearchResults.Clear();
                return;
            }

            // When offline, the previous results stay on screen.
            if (!_networkHelper.CheckConnection(true, false)) return;

            var searchResults = await RunSafe(() =>
                _dairyService.SearchDairiesAsync(_navigationService.CurrentUser.User, 0, 10, dairyName, MyDairies));
            // An empty result sets this to false; any match sets it back to true.
            ResultsFound = searchResults.Count != 0;
            // Each item is stamped with SearchBy as it reads now, which can differ from dairyName
            // if the text changed during the request.
            SearchResults.ReplaceWith(searchResults.Select(c => new DairySummaryViewModel(c) {SearchBy = SearchBy}));
            RaisePropertyChanged(() => SearchResults);
        }
    }
}
