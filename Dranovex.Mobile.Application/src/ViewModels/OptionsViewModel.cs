/*
 * Backs the options menu: the constructor builds a list of menu items, each tied to an action, and
 * SelectOption runs the chosen item's action unless IsBusy is set. The herd refresh item enters
 * RefreshCarePackages, which shows the loader and then follows either the on-demand path
 * (ReloadCarePackageOnDemand) or the pre-generation path (RefreshCarePackagePreGeneration). Both
 * paths reload cows and dairy info, send queued herd data, clear data already sent and the user's
 * cow history, then clear the new-package badge, dismiss the loader and reset _refreshingCP. The
 * RFID item mirrors the Bluetooth helper's scanner state, and NewPackageMessage broadcasts set or
 * clear the badge on the refresh item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Messages;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Notifications;
using Dranovex.Mobile.Domain.LocalStorage;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class OptionsViewModel : BaseViewModel, PageViewModel.IExtendedMvxPagedViewModel
    {
        private readonly ICarePackagesService _carePackagesService;
        private readonly ILocalStorage _localStorage;
        private readonly ISessionManager _sessionManager;
        private readonly INetworkHelper _networkHelper;
        private readonly IDairyService _dairyService;
        private readonly INotificationHelper _notificationHelper;
        private readonly ILoaderAnimationHelper _loaderHelper;
        private readonly IBluetoothHelper _bluetoothHelper;
        private readonly IMvxMessenger _messenger;
        private readonly IUserService _userService;
        private readonly IHerdService _herdService;

        /// <summary>
        /// Guards only the check-and-set of _refreshingCP in RefreshCarePackages, so two quick taps
        /// cannot both start a refresh.
        /// </summary>
        private readonly object _lockCPRefresh;
        /// <summary>
        /// MvvmCross messenger subscriptions stay alive only while their token is referenced, so
        /// the token is kept in a field.
        /// </summary>
        private readonly MvxSubscriptionToken _newPackageSubscriptionToken;

        private bool _isBusy;

        /// <summary>
        /// True while a refresh is in flight. RefreshCarePackages sets it, and the success and
        /// failure branches of the refresh methods clear it, which is what keeps later taps out
        /// after the lock is released.
        /// </summary>
        private bool _refreshingCP;

        public OptionsViewModel(
            IMorpheusNavigationService navigationService,
            ICarePackagesService carePackagesService,
            ILocalStorage localStorage,
            ISessionManager sessionManager,
            INetworkHelper networkHelper,
            INotificationHelper notificationHelper,
            ILoaderAnimationHelper loaderHelper,
            IBluetoothHelper bluetoothHelper,
            IMvxMessenger messenger,
            IHerdService herdService,
            IUserService userService,
            IDairyService dairyService)
        {
            NavigationService = navigationService;
            // The same herd service instance is exposed through APIClientService and kept
            // privately for the queue and cleanup calls.
            APIClientService = _herdService = herdService;
            _carePackagesService = carePackagesService;
            _localStorage = localStorage;
            _sessionManager = sessionManager;
            _networkHelper = networkHelper;
            _dairyService = dairyService;
            _notificationHelper = notificationHelper;
            _loaderHelper = loaderHelper;
            _bluetoothHelper = bluetoothHelper;
            _messenger = messenger;
            _userService = userService;

            // Keeps the RFID item's switch and subtitle in step whenever a scanner connects or
            // disconnects.
            _bluetoothHelper.DeviceStatusChanged += (sender, e) => UpdateRfidStatus();

            SelectOptionCommand = new MvxCommand<OptionsMenuItem>(SelectOption);

            // The third constructor argument is the item's enabled state. The two items with empty
            // actions are created disabled, and RFID is enabled only when at least one scanner is
            // paired.
            Options = new List<OptionsMenuItem>
            {
                new OptionsMenuItem(MoreMenuOption.RefreshHerd, RefreshCarePackages, true),
                new OptionsMenuItem(MoreMenuOption.UpdateChanges, () => { }, false),
                new OptionsMenuItem(MoreMenuOption.SwitchToAnotherHerd, GoToDairySelection, true),
                new OptionsMenuItem(MoreMenuOption.DeleteHerd, () => { }, false),
                new OptionsMenuItem(MoreMenuOption.RFID, ToggleRfidConnection, _bluetoothHelper.PairedScanners.Any()),
            };

            if (_bluetoothHelper.ToggleEnabled)
                Options.Add(new OptionsMenuItem(MoreMenuOption.RFIDConnections, GoToRfidConnections, true));

            // Must run after Options is built, because UpdateRfidStatus looks up the RFID item
            // with First, which throws if that item is absent.
            UpdateRfidStatus();

            _lockCPRefresh = new object();
            _newPackageSubscriptionToken = _messenger.Subscribe<NewPackageMessage>(OnNewPackageMessageReceived);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Falls back to dairy id 0 when there is no current dairy summary.
            await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0);
        }

        public override void ViewDisappeared()
        {
            // Started on a background task and not awaited, so leaving the view is not held up by
            // the update.
            Task.Run(async () => await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0));

            base.ViewDisappeared();
        }

        public string PagedViewId => nameof(OptionsViewModel);

        public string Title => LocalizedResources.Navigation_More;

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(nameof(IsBusy));
            }
        }

        public IList<OptionsMenuItem> Options { get; }

        public IMvxCommand<OptionsMenuItem> SelectOptionCommand { get; }

        /// <summary>
        /// While IsBusy is true, taps are ignored.
        /// </summary>
        public void SelectOption(OptionsMenuItem selectedOption)
        {
            if (IsBusy)
                return;

            selectedOption.Action.Invoke();
        }

        public override void ViewAppearing()
        {
            UpdateRfidStatus();
            base.ViewAppearing();
        }

        public override void ViewDisappearing()
        {
            _notificationHelper.DismissToastNotification();
            base.ViewDisappearing();
        }

        /// <summary>
        /// Sets the refresh item's badge to 1 or 0 and shows or clears its "new data" subtitle.
        /// When clearing, it also broadcasts a count of 0 so other listeners drop their badge.
        /// OnNewPackageMessageReceived ignores messages sent by this type, so the broadcast does
        /// not come back here.
        /// </summary>
        public void SetNewPackageNotification(bool enabled)
        {
            var refreshHerdOption = Options.First(o => o.Option == MoreMenuOption.RefreshHerd);

            refreshHerdOption.NotificationCount = enabled ? 1 : 0;

            if (!enabled)
                _messenger.Publish(new NewPackageMessage(this, 0));

            refreshHerdOption.Subtitle = enabled
                ? LocalizedResources.More_RefreshHerd_NewData
                : string.Empty;
        }

        /// <summary>
        /// Refreshes the on-demand package through local storage. A false result is turned into an
        /// exception so that it takes the same recovery path as a thrown error. If recovery does
        /// not return early, it goes on to the common reload below.
        /// </summary>
        public async Task ReloadCarePackageOnDemand()
        {
            if (!_networkHelper.CheckConnection(true, false))              // online
            {
                // Offline: the loader is dismissed and the flag is reset here, because the caller
                // has already shown the loader and set the flag.
                _loaderHelper.DismissLoader();
                _refreshingCP = false;
                return;
            }

            try
            {
                var successOperation = await _localStorage.RefreshDairyOnDemandAsync(NavigationService.CurrentUser.User, NavigationService.CurrentDairySummary, _loaderHelper.Update);
                if (!successOperation) throw new Exception();
            }
            catch (Exception e)
            {
                _loaderHelper.DismissLoader();
                _refreshingCP = false;
                DiagnosticsHelper.Instance?.ProcessException(e);

                // After a failure, the loader and flag are already cleared. If the connection is
                // still there and the dairy is on-demand, FlowOnErrorCPGeneration picks the next
                // step.
                await Task.Delay(300);

                if (!_networkHelper.CheckConnection(true, false))          // online
                    return;

                if (NavigationService?.CurrentDairySummary?.IsOnDemandCP == true)
                {
                    var option = await FlowOnErrorCPGeneration(NavigationService.CurrentDairy.Summary);

                    await Task.Delay(500);

                    // TryAgain starts another full attempt through this same method, and
                    // PreGeneration switches to the pre-generation path. Any other response falls
                    // through to the reload below.
                    switch (option)
                    {
                        case OnErrorResponse.TryAgain:
                            await ReloadCarePackageOnDemand();
                            return;
                        case OnErrorResponse.PreGeneration:
                            RefreshCarePackagePreGeneration();
                            return;
                    }
                }
            }

            // Order matters: cows and dairy info are loaded first, then queued cow items and
            // created cows are sent, and only then is local data up to the package's LastModified
            // cleared. The on-demand path passes true as the last flag, and the pre-generation
            // path passes false.
            try
            {
                await NavigationService.LoadCowsAsync(NavigationService.CurrentDairySummary);
                await NavigationService.LoadDairyInfoAsync(NavigationService.CurrentDairySummary);
                await _herdService.SendCowItemQueueAsync(NavigationService.CurrentDairySummary.Id);
                await _herdService.SendDairyCowsCreatedQueueAsync(NavigationService.CurrentDairySummary.Id);
                _herdService.ClearLocalDataAlreadySent(NavigationService.CurrentDairySummary.Id, NavigationService.CurrentDairySummary.HerdPackageMetadata.LastModified, true);
                ClearUserHistory();
                // The badge is cleared, and the clear is broadcast, only when the connection check
                // passes.
                if (_networkHelper.CheckConnection(false, false))          // online
                    SetNewPackageNotification(false);
                _loaderHelper.DismissLoader();
                _refreshingCP = false;
            }
            catch (Exception e)
            {
                DiagnosticsHelper.Instance?.ProcessException(e);
                _loaderHelper.DismissLoader();
                _refreshingCP = false;
            }
        }

        /// <summary>
        /// Runs on a background task. It disposes the current herd, downloads the herd care
        /// package, disposes the returned object, refreshes the local dairy, then runs the same
        /// reload and send sequence as the on-demand path. Any exception resets the flag and
        /// dismisses the loader.
        /// </summary>
        private void RefreshCarePackagePreGeneration()
        {
            if (!_networkHelper.CheckConnection(true, false))              // online
            {
                _loaderHelper.DismissLoader();
                _refreshingCP = false;
                return;
            }

            Task.Run(async () =>
            {
                try
                {
                    ((IDisposable)_localStorage.Herd)?.Dispose();
                    var herdPackage = await _carePackagesService.GetHerdCarePackageAsync(NavigationService.CurrentUser.User, NavigationService.CurrentDairySummary, false, _loaderHelper.Update);
                    herdPackage?.Dispose();

                    await _localStorage.RefreshDairyAsync(NavigationService.CurrentUser.User, NavigationService.CurrentDairySummary, _loaderHelper.Update, true);

                    await NavigationService.LoadCowsAsync(NavigationService.CurrentDairySummary);
                    await NavigationService.LoadDairyInfoAsync(NavigationService.CurrentDairySummary);
                    await _herdService.SendCowItemQueueAsync(NavigationService.CurrentDairySummary.Id);
                    await _herdService.SendDairyCowsCreatedQueueAsync(NavigationService.CurrentDairySummary.Id);
                    _herdService.ClearLocalDataAlreadySent(NavigationService.CurrentDairySummary.Id, NavigationService.CurrentDairySummary.HerdPackageMetadata.LastModified, false);
                    ClearUserHistory();
                    if (_networkHelper.CheckConnection(false, false))      // online
                        SetNewPackageNotification(false);

                    _refreshingCP = false;

                    _loaderHelper.DismissLoader();

                    await Task.Delay(300);

                    if (!_networkHelper.CheckConnection(true, false))      // offline
                        return;

                }
                catch (Exception e)
                {
                    _refreshingCP = false;
                    _loaderHelper.DismissLoader();
                    DiagnosticsHelper.Instance?.ProcessException(e);
                }
            }).UnwrapExceptionOnMainThread(AsyncDispatcher);
        }

        /// <summary>
        /// Clears the DC305 not-up-to-date flag and cancels pending work through the navigation
        /// token source before returning to dairy selection.
        /// </summary>
        private async void GoToDairySelection()
        {
            NavigationService.IsDairyNotUpToDateDC305 = false;
            NavigationService?.CancellationTokenSource?.Cancel();
            await NavigationService.Navigation.Navigate<DairyTabsViewModel>(true);
        }

        /// <summary>
        /// The lock covers only the flag check, the offline check and scheduling the task. The
        /// refresh itself runs after the lock is released, so _refreshingCP blocks repeat taps
        /// until one of the paths clears it.
        /// </summary>
        private void RefreshCarePackages()
        {
            lock (_lockCPRefresh) // lock other attempts while it does something. Method ends with all the possibles branches
            {
                if (_refreshingCP)
                    return;

                _refreshingCP = true;

                if (!_networkHelper.CheckConnection(true, false))                  // offline
                {
                    // Offline before the loader is shown, so only the flag needs undoing.
                    _refreshingCP = false;
                    return;
                }

                Task.Run(async () =>
                {
                    try
                    {
                        _loaderHelper.ShowLoader();

                        // The dairy's product type is refreshed first, because IsOnDemandCP,
                        // checked next, decides which refresh path runs.
                        await NavigationService.RefreshDairyProductType(NavigationService.CurrentDairySummary);

                        if (NavigationService.CurrentDairySummary.IsOnDemandCP)
                            await ReloadCarePackageOnDemand();
                        else
                            RefreshCarePackagePreGeneration();
                    }
                    catch (Exception e)
                    {
                        _loaderHelper.DismissLoader();
                        _refreshingCP = false;
                        DiagnosticsHelper.Instance?.ProcessException(e);
                    }
                }).UnwrapExceptionOnMainThread(AsyncDispatcher);
            }
        }
        /// <summary>
        /// Failures are swallowed, so a missing or unsaved user never fails a refresh that has
        /// already succeeded.
        /// </summary>
        private void ClearUserHistory()
        {
            try
            {
                var user = _userService.GetUser(NavigationService.CurrentUser.User.Id);
                user.ClearCowsHistory();
                _userService.SaveUser(user);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// If the toggle is disabled, the item is only resynced. If a scanner is connected, it is
        /// disconnected. Otherwise, with no last device the switch is unchecked and nothing more
        /// happens; with a last device, the item shows "starting" and is checked before the awaited
        /// reconnect, then resynced with the real state.
        /// </summary>
        private async void ToggleRfidConnection()
        {
            if (!_bluetoothHelper.ToggleEnabled)
            {
                UpdateRfidStatus();
                return;
            }

            if (_bluetoothHelper.IsConnected)
            {
                _bluetoothHelper.Cancel();
                UpdateRfidStatus();
            }
            else
            {
                var option = Options.First(o => o.Option == MoreMenuOption.RFID);

                if (string.IsNullOrEmpty(_bluetoothHelper.LastConnectedDevice))
                {
                    option.SwitchChecked = false;
                    return;
                }

                option.Subtitle = LocalizedResources.More_Rfid_Starting;
                option.SwitchChecked = true;
                await _bluetoothHelper.Connect(_bluetoothHelper.LastConnectedDevice);
                UpdateRfidStatus();
            }
        }

        /// <summary>
        /// Derives the RFID item from the helper's state. It is enabled only with paired scanners,
        /// and its switch follows IsConnected. With no paired scanners or a blank last device, the
        /// subtitle reads not connected. Otherwise the subtitle is the ready text with
        /// ConnectedDevice when connected, or the connected text with LastConnectedDevice when not.
        /// </summary>
        private void UpdateRfidStatus()
        {
            var rfidOption = Options.First(o => o.Option == MoreMenuOption.RFID);

            rfidOption.IsEnabled = _bluetoothHelper.PairedScanners.Any();
            rfidOption.SwitchChecked = _bluetoothHelper.IsConnected;

            if (!_bluetoothHelper.PairedScanners.Any() || string.IsNullOrWhiteSpace(_bluetoothHelper.LastConnectedDevice))
                rfidOption.Subtitle = LocalizedResources.More_Rfid_Not_Connected;
            else
                rfidOption.Subtitle = _bluetoothHelper.IsConnected
                    ? string.Format(LocalizedResources.More_Rfid_Ready, _bluetoothHelper.ConnectedDevice)
                    : string.Format(LocalizedResources.More_Rfid_Connected, _bluetoothHelper.LastConnectedDevice);
        }

        private void OnNewPackageMessageReceived(NewPackageMessage m)
        {
            // Reacts only to messages from another type, and only for dairies that are not
            // on-demand. Any nonzero count turns the badge on, and zero turns it off.
            if (m.Sender != this && m.Sender.GetType() != GetType() && !NavigationService.CurrentDairySummary.IsOnDemandCP)
                SetNewPackageNotification(m.NotificationCount != 0);
        }

        private async void GoToRfidConnections()
        {
            await NavigationService.Navigation.Navigate<RfidConnectionsViewModel>();
        }
    }
}
