/*
 * Shows one dairy's details and lets the user request or cancel access, accept or decline an
 * invitation, open account settings or help, or go back. Prepare must run first, because every
 * command reads Dairy.Summary. Request, cancel and decline go through RunWithBusyFlag. Request and
 * cancel then reload the dairy through Refresh, while decline closes the view. Accept keeps the
 * DairySummary returned by the service in _dairySummary and passes it to the overload that
 * navigates to the dairy. For on-demand dairies, a failed navigation offers a retry, a forced
 * pre-generation or a delayed return.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Commands;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Notifications;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Xamarin.Essentials;
using IDairyService = Dranovex.Mobile.Domain.Services.Interfaces.IDairyService;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class DairyInfoViewModel : BaseViewModel<(DairySummaryViewModel, DairyProfileViewModel)>
    {
        private readonly IDairyService _dairyService;
        private readonly Domain.Services.ISessionManager _sessionManager;
        private readonly INetworkHelper _networkHelper;
        private readonly INotificationHelper _notificationHelper;
        private readonly ILoaderAnimationHelper _loaderHelper;
        private bool _isBusy;
        private DairySummaryViewModel _dairy;
        private DairySummary _dairySummary;

        public DairyInfoViewModel(IMorpheusNavigationService navigationService, IDairyService dairyService,
            Domain.Services.ISessionManager sessionManager,
            INetworkHelper networkHelper, INotificationHelper notificationHelper,
            ILoaderAnimationHelper loaderHelper)
        {
            NavigationService = navigationService;
            // The same service instance goes to the base class's APIClientService and to
            // _dairyService, which the commands below use.
            APIClientService = _dairyService = dairyService;
            // The call and website commands take a string parameter and come from the MvvmCross
            // IoC container rather than being built here.
            MakeCallCommand =
                Mvx.IoCProvider.Resolve<MakeCallCommand>();
            VisitWebsiteCommand =
                Mvx.IoCProvider.Resolve<VisitWebsiteCommand>();
            _sessionManager = sessionManager;
            _networkHelper = networkHelper;
            _notificationHelper = notificationHelper;
            _loaderHelper = loaderHelper;
            GoToAccountSettingsCommand =
                new MvxAsyncCommand(GoToAccountSettingsCommandExecuteAsync);
            GoToHelpDocumentationCommand =
                new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
            BackCommand =
                new MvxAsyncCommand(BackCommandExecuteAsync);
            RequestAccessCommand =
                new MvxAsyncCommand(RequestAccessCommandExecuteAsync);
            CancelRequestCommand =
                new MvxAsyncCommand(CancelRequestCommandExecuteAsync);
            AcceptInviteCommand =
                new MvxAsyncCommand(AcceptInviteCommandExecuteAsync);
            DeclineInviteCommand =
                new MvxAsyncCommand(DeclineInviteCommandExecuteAsync);
            ShowDeclineConfirmCommand =
                new MvxCommand(ShowDeclineConfirmCommandExecute);
        }

        /// <summary>
        /// ShowDeclineConfirmCommand raises this with empty args. Raising it does not decline
        /// anything; only DeclineInviteCommand calls the service.
        /// </summary>
        public event EventHandler ConfirmationRequired;

        /// <summary>
        /// RunWithBusyFlag toggles this. The setter raises a change notification on every
        /// assignment, even when the value is the same.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }

        /// <summary>
        /// The setter notifies bindings, so the screen updates when Refresh swaps in a new
        /// DairySummaryViewModel.
        /// </summary>
        public DairySummaryViewModel Dairy
        {
            get => _dairy;
            private set
            {
                _dairy = value;
                RaisePropertyChanged(() => Dairy);
            }
        }

        /// <summary>
        /// This raises no change notification; Prepare is the only place that assigns it.
        /// </summary>
        public DairyProfileViewModel Profile { get; private set; }

        public System.Windows.Input.ICommand RequestAccessCommand { get; }

        public System.Windows.Input.ICommand CancelRequestCommand { get; }

        public IMvxCommand AcceptInviteCommand { get; }

        public System.Windows.Input.ICommand DeclineInviteCommand { get; }

        public System.Windows.Input.ICommand ShowDeclineConfirmCommand { get; }

        public System.Windows.Input.ICommand GoToAccountSettingsCommand { get; }

        public System.Windows.Input.ICommand GoToHelpDocumentationCommand { get; }

        public System.Windows.Input.ICommand BackCommand { get; }

        public IMvxCommand<string> MakeCallCommand { get; }

        public IMvxCommand<string> VisitWebsiteCommand { get; }

        /// <summary>
        /// Unpacks the pair that DairySearchViewModel builds when a search result is selected.
        /// </summary>
        public override void Prepare((DairySummaryViewModel, DairyProfileViewModel) parameter)
        {
            (Dairy, Profile) = parameter;
        }

        public override void ViewDisappearing()
        {
            // Clears any toast raised on this screen before the view goes away.
            _notificationHelper.DismissToastNotification();
            base.ViewDisappearing();
        }

        private async Task RequestAccessCommandExecuteAsync()
        {
            await RunWithBusyFlag(async () =>
            {
                NavigationService.FirebaseTracker.AddLog($"{nameof(DairyInfoViewModel)} - Request access dairy - Dairy Name {Dairy.Summary.Name} - Dairy Id: {Dairy.Summary.Id}", PriorityLevel.Trace, Tags.Trace);
                // The request goes through the base class's RunSafe. Refresh then reloads the
                // dairy so the access status shown matches the server.
                await RunSafe(() => _dairyService.RequestAccessAsync(NavigationService.CurrentUser.User, Dairy.Summary.Id));
                await Refresh();
            });
        }

        private async Task CancelRequestCommandExecuteAsync()
        {
            await RunWithBusyFlag(async () =>
            {
                NavigationService.FirebaseTracker.AddLog($"{nameof(DairyInfoViewModel)} - Cancel request access dairy - Dairy Name {Dairy.Summary.Name} - Dairy Id: {Dairy.Summary.Id}", PriorityLevel.Trace, Tags.Trace);
                // This call is awaited directly, without RunSafe; Refresh follows it to show the
                // updated status.
                await _dairyService.CancelRequestAsync(NavigationService.CurrentUser.User, Dairy.Summary.Id);
                await Refresh();
            });
        }

        private async Task AcceptInviteCommandExecuteAsync()
        {
            // When CheckConnection reports no connection, the command does nothing.
            if (_networkHelper.CheckConnection(true, false))
            {
                try
                {
                    NavigationService.FirebaseTracker.AddLog($"{nameof(DairyInfoViewModel)} - Accept access dairy - Dairy Name {Dairy.Summary.Name} - Dairy Id: {Dairy.Summary.Id}", PriorityLevel.Trace, Tags.Trace);
                    // The loader appears before the service call. The finally block removes it
                    // even when AcceptInviteAsync throws, and that exception is not caught here.
                    _loaderHelper.ShowLoader();
                    // The result is kept in a field because the navigation overload and its
                    // retries read it, not the Dairy property.
                    _dairySummary =
                        await _dairyService.AcceptInviteAsync(NavigationService.CurrentUser.User, Dairy.Summary.Id);
                    // The first navigation attempt passes neither the pre-generation flag nor the
                    // force-refresh flag.
                    await AcceptInviteCommandExecuteAsync(false, false);
                }
                finally
                {
                    _loaderHelper.DismissLoader();
                }
            }
        }

        /// <summary>
        /// Navigates into the accepted dairy, passing the loader's Update callback and the
        /// connectivity check to NavigateToDairyAsync. On failure it may call itself again with
        /// different flags.
        /// </summary>
        private async Task AcceptInviteCommandExecuteAsync(bool forcePreGenerationCP = false,
            bool tryGetNewDataForce = false)
        {
            try
            {
                NavigationService.FirebaseTracker.AddLog($"{nameof(DairyInfoViewModel)} - Accept access dairy - Dairy Name {Dairy.Summary.Name} - Dairy Id: {Dairy.Summary.Id}", PriorityLevel.Trace, Tags.Trace);
                await NavigationService.NavigateToDairyAsync(_dairySummary, _loaderHelper.Update, _networkHelper.IsInternetConnectionAvailable, forcePreGenerationCP, tryGetNewDataForce);
            }
            catch (Exception e)
            {
                // Only on-demand dairies get a recovery choice. Any other exception is caught here
                // and not rethrown, so the command ends after the loader is dismissed.
                if (_dairySummary?.IsOnDemandCP == true)
                {
                    // FlowOnErrorCPGeneration returns the user's choice. Each case below maps one
                    // answer to a retry or to leaving.
                    var response = await FlowOnErrorCPGeneration(new DairySummaryViewModel(_dairySummary));
                    switch (response)
                    {
                        case OnErrorResponse.TryAgain:
                            // Try again reuses the same summary and sets tryGetNewDataForce to
                            // true.
                            await AcceptInviteCommandExecuteAsync(false, true);
                            break;
                        case OnErrorResponse.PreGeneration:
                            // The herd package metadata is cleared before the forced
                            // pre-generation attempt, which sets both flags to true.
                            _dairySummary.HerdPackageMetadata = null;
                            await AcceptInviteCommandExecuteAsync(forcePreGenerationCP: true, tryGetNewDataForce: true);
                            break;
                        case OnErrorResponse.Cancel:
                            // Cancel starts BackWithDelay on a background task and does not await
                            // it, so this method returns before the 1000 ms delay ends.
                            _ = Task.Run(async () =>
                            {
                                await BackWithDelay(1000);
                            });
                            break;
                    }
                }
            }
            finally
            {
                // Each nested attempt runs this finally block, so the loader is dismissed when
                // every level unwinds.
                _loaderHelper.DismissLoader();
            }
        }

        /// <summary>
        /// Waits the given number of milliseconds, reloads the user's dairy list behind a loader,
        /// and then closes this view.
        /// </summary>
        private async Task BackWithDelay(int delay)
        {
            await Task.Delay(delay);
            _loaderHelper.ShowLoader();
            try
            {
                // A failed fetch is only logged, so the finally block still closes the view and
                // dismisses the loader.
                await _dairyService.FetchDairiesAsync(NavigationService
                    .CurrentUser.User);
            }
            catch (Exception e)
            {
                NavigationService.FirebaseTracker.AddLog($"{nameof(DairyInfoViewModel)} - Fetch dairies failed - {e.Message}", PriorityLevel.Trace, Tags.Trace);
            }
            finally
            {
                await BackCommandExecuteAsync();
                _loaderHelper.DismissLoader();
            }
        }

        private async Task DeclineInviteCommandExecuteAsync()
        {
            await RunWithBusyFlag(async () =>
            {
                NavigationService.FirebaseTracker.AddLog($"{nameof(DairyInfoViewModel)} - Decline access dairy - Dairy Name {Dairy.Summary.Name} - Dairy Id: {Dairy.Summary.Id}", PriorityLevel.Trace, Tags.Trace);
                await _dairyService.DeclineInviteAsync(NavigationService.CurrentUser.User, Dairy.Summary.Id);
                // After a decline the view closes instead of refreshing, unlike request and
                // cancel.
                await BackCommandExecuteAsync();
            });
        }

        private void ShowDeclineConfirmCommandExecute()
        {
            ConfirmationRequired?.Invoke(this, EventArgs.Empty);
        }

        private async Task GoToAccountSettingsCommandExecuteAsync()
        {
            // The summary is stored on the navigation service before the account menu opens.
            // DairyTabsViewModel resets it to null when it appears again.
            NavigationService.CurrentDairySummary = Dairy.Summary;
            await NavigationService.Navigation.Navigate<MyAccountMenuViewModel>();
        }

        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            // When offline, the help link is not opened. The URL comes from the current
            // configuration settings and opens in the Xamarin.Essentials browser.
            if (!_networkHelper.CheckConnection(true, false)) return;
            await Browser.OpenAsync(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation);
        }

        private async Task BackCommandExecuteAsync()
        {
            await NavigationService.Navigation.Close(this);
        }

        private async Task Refresh()
        {
            // The dairy is fetched again by the Id of the current summary.
            var updatedDairySummary =
                await _dairyService.GetDairyAsync(NavigationService.CurrentUser.User, Dairy.Summary.Id);
            // A non-null result replaces the whole Dairy view model. A null result keeps the old
            // one and only resets its AccessStatus to NotSet.
            if (updatedDairySummary != null)
                Dairy = new DairySummaryViewModel(updatedDairySummary);
            else
                Dairy.AccessStatus = new DairyAccessStatusViewModel(RequestStatus.NotSet);
        }

        /// <summary>
        /// Does nothing when a command is already running or there is no connection. IsBusy is
        /// reset in a finally block, so an exception from the action does not block later commands.
        /// </summary>
        private async Task RunWithBusyFlag(Func<Task> action)
        {
            // The busy check runs before the connection check, so a second tap while a command is
            // running returns without calling CheckConnection.
            if (IsBusy) return;
            if (!_networkHelper.CheckConnection(true, false)) return;
            IsBusy = true;
            try
            {
                await action();
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
