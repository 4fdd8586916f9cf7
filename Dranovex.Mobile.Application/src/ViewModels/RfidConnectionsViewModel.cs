/*
 * Lists Bluetooth scanners and lets the user connect one. On appearing it attaches the discovery
 * and pairing handlers, starts discovery and rebuilds the list from paired names; on disappearing
 * it detaches them and cancels discovery. Selecting an item disconnects the current device,
 * connects a paired one, or pairs an unpaired one, whose DevicePaired event then triggers the
 * connect. TryConnect lets one attempt run at a time through IsBusy under a lock, saves a
 * successful scanner as LastConnectedScanner, and shows a retry dialog on failure.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Data.Entities;
using System.Collections.Generic;
using Xamarin.Essentials;
using Dranovex.Mobile.Application.Configuration;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class RfidConnectionsViewModel : MvxViewModel
    {
        private readonly IMorpheusNavigationService _navigationService;
        private readonly IDiscoverBluetoothHelper _bluetoothHelper;
        private readonly IUserService _userService;
        private readonly INetworkHelper _networkHelper;
        private bool _isBusy;

        /// <summary>
        /// Name fragments that sort a device first, e.g. "RS420-01" comes before "Alpha".
        /// </summary>
        private List<string> _knownScanners = new List<string> { "LPR", "RS420", "AWR" };

        /// <summary>
        /// Lock object for the IsBusy check-and-set in TryConnect.
        /// </summary>
        private object _key = new object();

        public RfidConnectionsViewModel(
            IMorpheusNavigationService navigationService,
            IBluetoothHelper bluetoothHelper, IUserService userService, INetworkHelper networkHelper)
        {
            _navigationService = navigationService;
            _userService = userService;
            _networkHelper = networkHelper;
            // The injected helper must also implement IDiscoverBluetoothHelper, or this cast
            // throws InvalidCastException at construction. Handlers are attached here and again in
            // ViewAppearing, and the remove-then-add keeps one subscription of each.
            _bluetoothHelper = (IDiscoverBluetoothHelper)bluetoothHelper;
            AttachDeviceHandlers();
            SelectDeviceCommand = new MvxAsyncCommand<RfidConnectionItem>(SelectDeviceAsync);
            BackCommand = new MvxAsyncCommand(BackCommandExecuteAsync);
            Devices = new MorpheusObservableCollection<RfidConnectionItem>();
            RefreshDevicesCommand = new MvxAsyncCommand(RefreshDevicesExecuteAsync);
            GoToHelpDocumentationCommand = new MvxAsyncCommand(GoToHelpDocumentationCommandExecuteAsync);
        }

        /// <summary>
        /// Named handlers, so each removal detaches the handler added here and the screen holds one
        /// subscription of each, also when this runs again after ViewDisappeared detached them.
        /// </summary>
        private void AttachDeviceHandlers()
        {
            _bluetoothHelper.DeviceDiscovered -= OnDeviceDiscovered;
            _bluetoothHelper.DeviceDiscovered += OnDeviceDiscovered;
            _bluetoothHelper.DevicePaired -= OnDevicePaired;
            _bluetoothHelper.DevicePaired += OnDevicePaired;
        }

        public override void ViewAppearing()
        {
            AttachDeviceHandlers();
            _bluetoothHelper.StartDiscovery();
            LoadDevices();
            base.ViewAppearing();
            // Clears any busy state left from before the view last disappeared.
            IsBusy = false;
        }

        public override void ViewDisappeared()
        {
            _bluetoothHelper.DeviceDiscovered -= OnDeviceDiscovered;
            _bluetoothHelper.DevicePaired -= OnDevicePaired;
            _bluetoothHelper.CancelDiscovery();
            base.ViewDisappeared();
        }

        public IBluetoothHelper BluetoothHelper { get; }

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(nameof(IsBusy));
            }
        }

        public MorpheusObservableCollection<RfidConnectionItem> Devices { get; private set; }

        public IMvxAsyncCommand RefreshDevicesCommand { get; }

        public ICommand GoToHelpDocumentationCommand { get; }

        public IMvxCommand<RfidConnectionItem> SelectDeviceCommand { get; }

        public ICommand BackCommand { get; }

        /// <summary>
        /// Clears the list and adds only paired names, so unpaired entries from discovery drop out
        /// until they are discovered again. The descending sort is stable and keeps the
        /// alphabetical order inside each group, e.g. "Zeta", "LPR-1", "Beta", "AWR-2" become
        /// AWR-2, LPR-1, Beta, Zeta.
        /// </summary>
        private void LoadDevices()
        {
            Devices.Clear();
            _bluetoothHelper.PairedDevices
                .OrderBy(d => d)
                .OrderByDescending(d => _knownScanners.Any(s => d.Contains(s)))
                .ToList()
                .ForEach(d =>
                {
                    var device = new Device
                    {
                        Name = d,
                        IsConnected = _bluetoothHelper.ConnectedDevice.Equals(d),
                        IsPaired = true
                    };
                    Devices.Add(new RfidConnectionItem(device));
                });
        }

        private async Task SelectDeviceAsync(RfidConnectionItem device)
        {
            // Tapping the connected device disconnects it and stops there; tapping another device
            // first cancels the current connection.
            if (_bluetoothHelper.IsConnected)
            {
                if (_bluetoothHelper.ConnectedDevice.Equals(device.Name))
                {
                    _bluetoothHelper.Cancel();
                    device.IsConnected = false;
                    IsBusy = false;
                    return;
                }

                _bluetoothHelper.Cancel();
            }

            // Paired devices connect now. For unpaired ones, a failed Pair shows the retry dialog
            // and a successful one waits two seconds; the connect then comes from the DevicePaired
            // event.
            if (device.BluetoothDevice.IsPaired)
            {
                await TryConnect(device);
            }
            else
            {
                var pairResult = _bluetoothHelper.Pair(device.BluetoothDevice.Name);
                if (!pairResult)
                    await ShowDialog(device);
                else
                    await Task.Delay(2000);

                IsBusy = false;
            }
        }

        private async Task TryConnect(RfidConnectionItem device)
        {
            // The check-and-set is locked so a second concurrent call returns without connecting;
            // the lock is released before the await because C# allows no await inside a lock.
            lock (_key)
            {
                if (IsBusy)
                    return;
                IsBusy = true;
            }

            var isConnected = await _bluetoothHelper.Connect(device.Name);
            // Every item is recomputed from the helper's connected device, so the one connected
            // before now shows as disconnected.
            Devices.ToList().ForEach(d => d.IsConnected = _bluetoothHelper.ConnectedDevice.Equals(d.Name));
            IsBusy = false;
            if (isConnected)
            {
                // The scanner is saved to the user only after a successful connect.
                _navigationService.CurrentUser.User.Settings.LastConnectedScanner = device.Name;
                _userService.SaveUser(_navigationService.CurrentUser.User);
            }

            if (!isConnected)
                await ShowDialog(device);
        }

        private async Task BackCommandExecuteAsync()
        {
            await _navigationService.Navigation.Close(this).ConfigureAwait(false);
        }

        private async Task ShowDialog(RfidConnectionItem device)
        {
            // Busy is cleared before the dialog so that choosing Retry passes the guard in
            // TryConnect; each retry that fails shows the dialog again.
            IsBusy = false;
            var dialogParameters = new MorpheusDialogParameters
            {
                Title = LocalizedResources.Rfid_Connection_Unsuccessful,
                Description = string.Format(LocalizedResources.Rfid_Connection_Error_Msg, device.Name),
                PrimaryActionText = LocalizedResources.Misc_Cancel,
                SecondaryActionText = LocalizedResources.Misc_Retry,
            };

            var selection = await _navigationService.Navigation.Navigate<MorpheusDialogViewModel, MorpheusDialogParameters, MorpheusDialogViewModel.UserAction>(dialogParameters);
            if (selection == MorpheusDialogViewModel.UserAction.SecondaryAction)
                await TryConnect(device);
        }

        private void OnDeviceDiscovered(object sender, BluetoothDeviceEventArgs e) => OnDeviceDiscovered(e.DeviceName);

        private void OnDevicePaired(object sender, BluetoothDeviceEventArgs e) => OnDevicePaired(e.DeviceName);

        private void OnDeviceDiscovered(string deviceName)
        {
            // Names already listed are ignored, so repeated discovery events add no duplicates.
            if (Devices.Any(d => d.Name == deviceName))
                return;

            var devices = new List<RfidConnectionItem>();
            Devices.ToList().ForEach(d => devices.Add(d));
            devices.Add(new RfidConnectionItem(new Device { Name = deviceName, IsPaired = false, IsConnected = false }));
            // The new device is appended and the list is re-sorted with a stable
            // known-scanner-first order, so existing items keep their order and a new unknown
            // device ends up last.
            Devices.ReplaceWith(devices.OrderByDescending(d => _knownScanners.Any(s => d.Name.Contains(s))));
        }

        private void OnDevicePaired(string deviceName)
        {

            // Marks only the first matching item that is not connected as paired, then starts
            // TryConnect on a thread-pool task without awaiting it.
            foreach (var device in Devices.Where(d => d.Name == deviceName))
            {
                if (!device.BluetoothDevice.IsConnected)
                {
                    device.BluetoothDevice.IsPaired = true;
                    Task.Run(async () => await TryConnect(device));
                    return;
                }
            }
        }

        private async Task RefreshDevicesExecuteAsync()
        {
            IsBusy = true;
            _bluetoothHelper.StartDiscovery();
            // Discovery is restarted, then the list is rebuilt from paired devices on a background
            // task.
            await Task.Run(() => LoadDevices());
            IsBusy = false;
        }

        private async Task GoToHelpDocumentationCommandExecuteAsync()
        {
            // Offline, the command returns without opening anything.
            var IsOffline = !_networkHelper.CheckConnection(true);
            if (IsOffline)
            {
                return;
            }
            // The help address comes from the current configuration settings and opens in the
            // system-preferred browser.
            await Browser.OpenAsync(new System.Uri(ConfigurationResolver.GetCurrentConfigurationSettings().UrlGoToHelpDocumentation),
                BrowserLaunchMode.SystemPreferred);
        }
    }
}
