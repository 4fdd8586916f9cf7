/*
 * Shows the signed-in user's dairies and handles opening one. The list is reloaded each time the
 * view appears and again after the leave-dairy action runs. Selecting a dairy goes through a flag
 * guarded by a lock, so repeat taps are ignored while a selection is running. A dairy that is not
 * connected opens its profile view. A connected dairy first has its token refreshed and its
 * agreements checked, then is entered behind a loader. If entering fails, on-demand dairies get a
 * retry or pre-generation flow that re-enters the same navigation step, and the current user and
 * chart settings are reloaded afterwards.
 */
#region Contributors

using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Mobile.Application.Graphs;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Notifications;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Domain.Services.Interfaces;

#endregion Contributors

namespace Dranovex.Mobile.Application.ViewModels
{
    public class DairiesViewModel : BaseViewModel, PageViewModel.IExtendedMvxPagedViewModel
    {
        #region Fields     
        
        private readonly IDairyService _dairyService;
        private readonly IImageService _imageService;
        private readonly ISessionManager _sessionManager;
        private readonly INetworkHelper _networkHelper;
        private readonly ILoaderAnimationHelper _loaderHelper;

        /// <summary>
        /// Lock object for the check-and-set of _loadingCP, so two selections started at the same
        /// moment cannot both pass the guard.
        /// </summary>
        private readonly object _lockDownloadRefresh;
        private bool _isBusy;
        /// <summary>
        /// True while a dairy selection is in progress, and read as the guard for the next
        /// selection. It is cleared on each return path of SelectDairyAsync and in the finally
        /// block of NavigateToDairy.
        /// </summary>
        private bool _loadingCP;
        private readonly IUserService _userService;

        private readonly IAuthenticationService _authenticationService;

        #endregion Fields

        #region Commands

        public IMvxCommand<DairySummaryViewModel> SelectDairyCommand { get; }

        #endregion Commands

        #region Constructor

        public DairiesViewModel(IMorpheusNavigationService navigationService,
                                IDairyService dairyService,
                                IImageService imageService,
                                ISessionManager sessionManager,
                                INetworkHelper networkHelper,
                                ILoaderAnimationHelper loaderHelper,
                                IUserAction<DairySummaryViewModel> leaveDairyAction,
                                IUserService userService, 
                                IAuthenticationService authenticationService)
        {
            NavigationService = navigationService;
            // The dairy service also serves as the base class's API client.
            APIClientService = _dairyService = dairyService;
            _imageService = imageService;
            _sessionManager = sessionManager;
            _networkHelper = networkHelper;
            _loaderHelper = loaderHelper;
            _userService = userService;

            _authenticationService = authenticationService;

            Dairies = new MorpheusObservableCollection<DairySummaryViewModel>();

            SelectDairyCommand = new MvxAsyncCommand<DairySummaryViewModel>(SelectDairyAsync);

            LeaveDairyAction = leaveDairyAction;
            // Once a dairy has been left, the list is refreshed from the server so the changed
            // access status shows.
            LeaveDairyAction.PostExecute = new MvxAsyncCommand(RefreshDairiesExecuteAsync);

            _lockDownloadRefresh = new object();
        }

        #endregion Constructor

        #region Public Properties

        public string Title => LocalizedResources.Navigation_Dairy_MyDairies;

        public string PagedViewId => "DairiesViewModel";

        public MvxObservableCollection<DairySummaryViewModel> Dairies { get; }

        public IUserAction<DairySummaryViewModel> LeaveDairyAction { get; }

        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                this.RaisePropertyChanged(nameof(IsBusy));
            }
        }

        #endregion Public Properties

        #region View Lifecycle

        /// <summary>
        /// Reloads the dairy list from the service each time the page is shown, then clears the
        /// busy state.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            await GetMyDairiesAsync();
            IsBusy = false;
        }

        #endregion View Lifecycle

        #region Command

        public override async Task Initialize()
        {
            await base.Initialize();
        }

        public async Task SelectDairyAsync(DairySummaryViewModel dairySummary)
        {
            // A second tap that arrives while a selection is still running returns here without
            // doing anything.
            lock (_lockDownloadRefresh)
            {
                if (_loadingCP) return;
                _loadingCP = true;
            }

            NavigationService.FirebaseTracker.AddLog($"{nameof(DairiesViewModel)} - Selected dairy - Dairy Name {dairySummary.Summary.Name} - Dairy Id: {dairySummary.Summary.Id}", PriorityLevel.Trace, Tags.Trace);
           
            IsBusy = true;

            // Any status other than Connected opens the profile view instead of entering the
            // dairy. A failure there is only logged, and the guard is released either way.
            if (!dairySummary.AccessStatus.IsConnected)
            {
                try
                {
                    await GoToDairyInfoView(dairySummary);
                }
                catch (Exception ex)
                {
                    NavigationService?.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
                }

                IsBusy = false;
                _loadingCP = false;
                await RaisePropertyChanged(nameof(SelectDairyCommand));

                return;
            }

            // Without herd package metadata, entering the dairy needs the network, so a failed
            // connection check ends the selection here.
            if (dairySummary.Summary.HerdPackageMetadata == null && !_networkHelper.CheckConnection(true, false))
            {
                _loadingCP = false;
                IsBusy = false;
                await RaisePropertyChanged(nameof(SelectDairyCommand));
                return;
            }                      
            
            try
            {
                // The token is refreshed with the stored credentials. A null result skips the
                // agreements check and still goes on to navigation. Outdated agreements stop the
                // selection.
                var refresh = await _authenticationService.RefreshTokenAsync(_sessionManager.CurrentUser.Email,
                                                           _sessionManager.GetPassword(), string.Empty);

                if (refresh != null)
                {
                    bool agreements = await _sessionManager.AreAgreementsUpToDate();
                    if (!agreements)
                    {
                        _loadingCP = false;
                        IsBusy = false;
                        return;
                    }
                }
                
            }
            catch (Exception ex)
            {
                // If the refresh or the agreements check throws, the guard is released, the error
                // is logged and no navigation happens.
                _loadingCP = false;
                NavigationService?.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
                return;
            }
            
            
            // Resets the open-task filters and grid list options before the selected dairy is
            // entered.
            NavigationService.ClearOpenTaskFilters();
            NavigationService.ClearGridListViewOptions();
            await NavigateToDairy(dairySummary);

            IsBusy = false;

            await RaisePropertyChanged(nameof(SelectDairyCommand));
        }

        /// <summary>
        /// Waits 500 ms, shows the loader and clears IsBusy, because the loader stands in for the
        /// busy state. It then navigates, passing the loader's update callback and the connectivity
        /// check. On failure the loader is dismissed, and offline devices just wait and return;
        /// online devices run the error flow and report the exception. The finally block runs for
        /// every call, including the retries that FlowOnErrorCPRquest makes, and each time it
        /// dismisses the loader, releases the guard and reloads the user.
        /// </summary>
        private async Task NavigateToDairy(DairySummaryViewModel dairySummary, bool forcePreGeneratonDownload = false)
        {
            try
            {
                await Task.Delay(500);
                _loaderHelper.ShowLoader();
                IsBusy = false;
                await NavigationService.NavigateToDairyAsync(dairySummary.Summary, _loaderHelper.Update, _networkHelper.IsInternetConnectionAvailable, forcePreGeneratonDownload);
            }
            catch (Exception ex)
            {
                _loaderHelper.DismissLoader();
                _loadingCP = false;

                await Task.Delay(300);
                
                if (!_networkHelper.CheckConnection(true, false))
                {
                    await Task.Delay(1000);
                    return;
                }

                await FlowOnErrorCPRquest(dairySummary);

                AppCenter.DiagnosticsHelper.Instance?.ProcessException(ex);
                NavigationService?.FirebaseTracker.LogException(ex, NavigationService?.GetExceptionInfo());
            }
            finally
            {
                _loaderHelper.DismissLoader();
                _loadingCP = false;
                UpdateUser();
            }
        }

        /// <summary>
        /// Applies only to on-demand dairies while a connection is available. TryAgain clears the
        /// package metadata and navigates again. PreGeneration navigates again with the
        /// pre-generated download forced. Any other answer does nothing.
        /// </summary>
        private async Task FlowOnErrorCPRquest(DairySummaryViewModel dairySummary)
        {
            if (dairySummary.Summary.IsOnDemandCP)
            {
                if (!_networkHelper.CheckConnection(true, false))
                {
                    return;
                }

                var option = await FlowOnErrorCPGeneration(dairySummary);

                switch (option)
                {
                    case OnErrorResponse.TryAgain:

                        // Clearing the metadata makes the retry fetch a fresh package instead of
                        // reusing the failed one.
                        dairySummary.Summary.HerdPackageMetadata = null;
                        await NavigateToDairy(dairySummary);

                        break;
                    case OnErrorResponse.PreGeneration:

                        await NavigateToDairy(dairySummary, true);

                        break;
                }

                // If no package files exist afterwards, the metadata is dropped, so the next
                // selection hits the network check in SelectDairyAsync.
                if (!_dairyService.ExistCPFiles())
                {
                    dairySummary.Summary.HerdPackageMetadata = null;
                }
            }
        }

        /// <summary>
        /// Only refetches dairies from the server when a connection exists and the token refresh
        /// returns a result. The local list is then rebuilt from the service.
        /// </summary>
        public async Task RefreshDairiesExecuteAsync()
        {
            if (!_networkHelper.CheckConnection(true, false))
            {
                return;
            }

            IsBusy = true;

            NavigationService?.FirebaseTracker.AddLog($"{nameof(DairiesViewModel)} - Refresing dairy data", PriorityLevel.Trace, Tags.Trace);
            var refresh = await _authenticationService.RefreshTokenAsync(_sessionManager.CurrentUser.Email,
                                                       _sessionManager.GetPassword(), string.Empty);

            if (refresh != null)
            {
                await _dairyService.FetchDairiesAsync(NavigationService.CurrentUser.User);

                await GetMyDairiesAsync();
            }
            IsBusy = false;
        }

        #endregion Command

        #region Private Methods

        /// <summary>
        /// Loads every dairy (offset 0, count int.MaxValue). Descending order on a boolean puts
        /// true first, so Connected dairies come first, then Invited, then Submitted, then all
        /// others, each group sorted by name. For example, Rejected "B", Submitted "A" and
        /// Connected "Z" are shown as Z, A, B.
        /// </summary>
        private async Task GetMyDairiesAsync()
        {
            var dairyResult = await _dairyService.GetMyDairiesAsync(NavigationService.CurrentUser.User, 0, int.MaxValue);

            Dairies.ReplaceWith(dairyResult.OrderByDescending(d => d.AccessStatus == RequestStatus.Connected)
                                           .ThenByDescending(d => d.AccessStatus == RequestStatus.Invited)
                                           .ThenByDescending(d => d.AccessStatus == RequestStatus.Submitted)
                                           .ThenBy(d => d.Name).Select(d => new DairySummaryViewModel(d)));
        }

        /// <summary>
        /// Shows the profile only when the token refresh returns a result and the profile is found.
        /// The summary and a profile view model with its loaded image are passed together as a
        /// tuple parameter.
        /// </summary>
        private async Task GoToDairyInfoView(DairySummaryViewModel dairySummary)
        {
            var refresh = await _authenticationService.RefreshTokenAsync(_sessionManager.CurrentUser.Email,
                _sessionManager.GetPassword(), string.Empty);

            if (refresh != null)
            {
                DairyProfile profile = await _dairyService.GetDairyProfileAsync(dairySummary.Summary.Id);

                if (profile != null)
                {
                    var image = await _imageService.GetImageAsync(profile.ImageUrl);

                    var navigationParameters = (dairySummary, new DairyProfileViewModel(profile, image));

                    await NavigationService.Navigation.Navigate<DairyInfoViewModel, (DairySummaryViewModel, DairyProfileViewModel)>(navigationParameters);
                }
            }
        }

        /// <summary>
        /// Reloads the stored user record and leaves the current user in place if none is found.
        /// The static chart units follow the user's unit setting, and the selected test-day axis is
        /// reset to percentage fat.
        /// </summary>
        private void UpdateUser()
        {
            var user = _userService.GetUser(NavigationService.CurrentUser.User.Id);

            if (user == null)
            {
                return;
            }

            NavigationService.CurrentUser = new UserViewModel(user);

            //Update the units to match the user requirements
            TestDaysChartDefinition.Units = NavigationService.CurrentUser.Details.Units;
            //Set the PercentageFat Line to Selected
            CowTestDaysAxisSelectionViewModel.SelectedAxis = TestDaysChartDefinition.Axes.PercentageFat;
        }

        #endregion Private Methods
    }
}
