/*
 * Runs the tabbed home screen. It lists the five page view models that make up the tabs, exposes
 * navigation commands, and wires scanner, notification and messenger events into the view
 * lifecycle. Handlers are attached in ViewAppearing and ViewAppeared and removed in
 * ViewDisappeared, and on iOS already in ViewDisappearing; each attach is preceded by a detach so
 * repeated appearances never register a handler twice. A tag scan opens the tag-assignment dialog
 * and, if it was processed, cow search. A finished tag assignment switches the cow card to local
 * data. A new-package notification sets a badge count and broadcasts it to other instances through
 * the messenger.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Commands;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Messages;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.PageViewModel;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Models.Ops;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class HomeTabViewModel : MorpheusPageViewModel
    {
        private readonly IHerdService _herdService;
        private readonly INotificationService _notificationService;
        private readonly INetworkHelper _networkHelper;
        private readonly IBluetoothHelper _bluetoothHelper;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Token returned by Subscribe in ViewAppeared. Holding it keeps the NewPackageMessage
        /// subscription alive, and disposing it in ViewDisappeared ends the subscription.
        /// </summary>
        private MvxSubscriptionToken _newPackageSubscriptionToken;
        private int _notificationCount;
        private ulong _currentCow;
        /// <summary>
        /// Set while a scan is being handled, so scans that arrive while the assignment dialog is
        /// open are dropped rather than queued.
        /// </summary>
        private bool _alreadyScanned;

        /// <summary>
        /// Raised by SetPendoVisitor with dairy metadata keyed by names such as "dairyId" and
        /// "herdcode".
        /// </summary>
        public event EventHandler<Dictionary<string, string>> CurrentDairy;
        public DairyViewModel Dairy { get; }
        public ICommand SearchCowCommand { get; }
        public ICommand GoToAccountSettingsCommand { get; }
        public ICommand GoToHelpDocumentationCommand { get; }

        public HomeTabViewModel(
            IMorpheusNavigationService navigationService,
            IHerdService herdService,
            INotificationService notificationService,
            INetworkHelper networkHelper,
            IBluetoothHelper bluetoothHelper,
            ISoundHelper soundHelper,
            IMvxMessenger messenger)
        {
            NavigationService = navigationService;
            // The same service instance serves as the base class's APIClientService and this
            // class's herd service.
            APIClientService = _herdService = herdService;
            _notificationService = notificationService;
            _networkHelper = networkHelper;
            _bluetoothHelper = bluetoothHelper;
            _messenger = messenger;
            SoundHelper = soundHelper;
            var pageTypes = new List<Type>
            {
                typeof(HomeViewModel),
                typeof(HerdViewModel),
                typeof(WorklistsViewModel),
                typeof(BatchEntryViewModel),
                typeof(OptionsViewModel)
            };
            // Captured once at construction, so a later change to NavigationService.CurrentDairy
            // does not show up in this property.
            Dairy = NavigationService.CurrentDairy;
            PageTypes = new ObservableCollection<Type>(pageTypes);
            SearchCowCommand = new MvxAsyncCommand(SearchCowCommandExecuteAsync);
            GoToAccountSettingsCommand = new MvxAsyncCommand(GoToAccountSettingsCommandExecuteAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);

            // Removing first makes the subscription idempotent, because removing a handler that
            // was never added is a no-op for C# events.
            _bluetoothHelper.DeviceStatusChanged -= OnDeviceStatusChanged;
            _bluetoothHelper.DeviceStatusChanged += OnDeviceStatusChanged;
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Only a finishing view detaches. A destroy with viewFinishing false keeps the
            // handler, because this instance may be reused and its constructor will not run again
            // to re-attach it.
            if (viewFinishing) _bluetoothHelper.DeviceStatusChanged -= OnDeviceStatusChanged;
            base.ViewDestroy(viewFinishing);
        }

        private void OnDeviceStatusChanged(object sender, BluetoothEventArgs e)
        {
            OnScannerStatusChanged();
        }

        public int NotificationCount
        {
            get => _notificationCount;
            set
            {
                _notificationCount = value;
                RaisePropertyChanged();
            }
        }

        public ulong CurrentCow
        {
            get => _currentCow;
            set
            {
                _currentCow = value;
                RaisePropertyChanged();
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Uses dairy id 0 when the navigation service or its current summary is null.
            await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0);
        }

        public override void ViewAppearing()
        {
            NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
            NavigationService.RunFlowAfterTagAssignment += RunFlowAfterTagAssignment;

            _bluetoothHelper.Unsubscription();
            _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            _bluetoothHelper.Scanned += OnScanReceivedAsync;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            _notificationService.NotificationReceived += NotificationServiceOnNotificationReceived;

            // The service is only started when a dairy summary exists, but the
            // NotificationReceived handler above is attached either way.
            if (Dairy?.Summary?.Summary != null)
                _notificationService.Start(Dairy.Summary.Summary);

            _newPackageSubscriptionToken = _messenger.Subscribe<NewPackageMessage>(OnNewPackageMessageReceived);
            SetPendoVisitor();
        }

        private void SetPendoVisitor()
        {
            try
            {
                // If the summary or its address is null, the non-conditional member accesses or
                // the (int) cast of the nullable ProductType throw. The catch then logs the
                // exception and CurrentDairy is not raised. Herd codes are joined with ", ", so
                // codes A and B become "A, B"; with no codes the value is empty. productType
                // carries the numeric enum value.
                var visitorMetadata = new Dictionary<string, string>
                {
                    {"accountId", SetEnvironmentToString(Dairy.Summary?.Summary?.Id.ToString())},
                    {"dairyCountry", Dairy.Summary.Summary.Address.Country},
                    {"dairyId", Dairy.Summary?.Summary?.Id.ToString()},
                    {"dairyName", Dairy.Summary?.Summary?.Name},
                    {"dairyState", Dairy.Summary?.Summary?.Address.StateProvince},
                    {"herdcode", Dairy.Summary?.Summary?.HerdCodes != null ? string.Join(", ", Dairy.Summary.Summary.HerdCodes.ToArray()) : string.Empty},
                    {"productType", ((int) Dairy.Summary?.Summary?.ProductType).ToString()}
                };

                CurrentDairy?.Invoke(this, visitorMetadata);
            }
            catch (Exception exception)
            {
                DiagnosticsHelper.Instance?.ProcessException(exception);
            }
        }

        public override void ViewDisappearing()
        {
            // On iOS the scan and tag-assignment handlers are dropped as soon as the view starts
            // disappearing. Other platforms keep them until ViewDisappeared, which detaches them
            // again without harm.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
                _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            }
            
            base.ViewDisappearing();
        }

        public override void ViewDisappeared()
        {
            _notificationService.Stop();
            _notificationService.NotificationReceived -= NotificationServiceOnNotificationReceived;
            _bluetoothHelper.Scanned -= OnScanReceivedAsync;
            NavigationService.RunFlowAfterTagAssignment -= RunFlowAfterTagAssignment;
            // The null-conditional covers a view that disappears before ViewAppeared ever created
            // the token.
            _newPackageSubscriptionToken?.Dispose();

            // The refresh runs on a thread-pool thread and is not awaited, so teardown of the view
            // does not wait for it.
            Task.Run(async () =>
            {
                await UpdateScannableAndAssignableItemsAsync(_herdService, NavigationService?.CurrentDairySummary?.Id ?? 0);
            });

            base.ViewDisappeared();
        }

        public void SetCurrentPage(Type value) => NavigationService.CurrentPage = value;

        private async Task SearchCowCommandExecuteAsync() => await NavigationService.Navigation.Navigate<CowSearchViewModel>();

        private async Task GoToAccountSettingsCommandExecuteAsync() => await NavigationService.Navigation.Navigate<MyAccountMenuViewModel>();

        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            // Without a connection the command returns and no browser opens.
            if (!_networkHelper.CheckConnection())
                return;

            await Browser.OpenAsync(new Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation));
        }

        private void NotificationServiceOnNotificationReceived(object sender, PlatformNotification e)
        {
            // Only NewPackageAvailable counts, and only for dairies that are not on-demand. The
            // count is set to 1 rather than incremented, so repeated notifications leave the badge
            // at 1.
            if (e == PlatformNotification.NewPackageAvailable && !NavigationService.CurrentDairySummary.IsOnDemandCP)
            {
                NotificationCount = 1;
                // Publishing with this as sender lets OnNewPackageMessageReceived on this same
                // instance ignore its own message.
                _messenger.Publish(new NewPackageMessage(this, NotificationCount));
            }
        }
        
        private void OnScannerStatusChanged()
        {
            // When ToggleEnabled is set the status change is ignored. Otherwise the helper
            // reconnects to its connected device if it reports a connection, or cancels if it does
            // not.
            if (_bluetoothHelper.ToggleEnabled)
                return;
            
            if (_bluetoothHelper.IsConnected) _bluetoothHelper.Connect(_bluetoothHelper.ConnectedDevice);
            else _bluetoothHelper.Cancel();
        }

        private async Task OnScanReceivedAsync(object sender, string electronicId)
        {
            // The lock makes the check and the set atomic, so two concurrent scan events cannot
            // both get past the guard.
            lock (this)
            {
                if (_alreadyScanned)
                    return;

                _alreadyScanned = true;
            }

            try
            {
                var processed = await DisplayTagAssignationDialog(electronicId, _herdService);

                // Cow search opens only when the dialog reports the tag as processed; this view
                // model is passed as the navigation parameter.
                if (processed) await NavigationService.Navigation.Navigate<CowSearchViewModel, object>(this);
            }
            finally
            {
                // Reset in finally so that an exception from the dialog or from navigation does
                // not block all later scans.
                _alreadyScanned = false;
            }
        }

        private void OnNewPackageMessageReceived(NewPackageMessage msg)
        {
            // Ignores messages this instance published itself, and ignores all messages for
            // on-demand dairies. This keeps the badge counts of other instances in step.
            if (msg.Sender != this && !NavigationService.CurrentDairySummary.IsOnDemandCP)
                NotificationCount = msg.NotificationCount;
        }

        private void RunFlowAfterTagAssignment(object sender, TagAssignationEvent e)
        {
            // Set before any navigation so that the cow card reads local data after a tag
            // assignment.
            NavigationService.DataSourceCowcard = DataSourceType.Local;

            // Only the default tabs flow opens the cow card. The navigation runs on a thread-pool
            // thread and is not awaited.
            if (e == TagAssignationEvent.DefaultTabsFlow)
                Task.Run(async () => await NavigationService.Navigation.Navigate<CowCardViewModel>());
        }
    }
}
