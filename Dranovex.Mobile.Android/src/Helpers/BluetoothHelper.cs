/*
 * Keeps at most one open reader socket. Connect opens it to a bonded device by name and starts a
 * background loop that stores each line read as Rfid and awaits the Scanned handlers for it.
 * Cancel and a monitor disconnect event both clear the socket, the connected name and the scanner
 * notification. Discovery and pairing events from an Android monitor are relayed, and discovered
 * devices also fill the name map that Pair uses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Bluetooth;
using Android.Content;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Notifications;
using Microsoft.VisualStudio.Threading;

namespace Dranovex.Mobile.Android.Helpers
{
    /// <summary>
    /// The RFID reader over Bluetooth: connects an RFCOMM (serial port) socket to a paired reader and hands on each
    /// tag line it reads to the Scanned subscribers; discovery and pairing go through the Bluetooth adapter.
    /// </summary>
    public class BluetoothHelper : IDiscoverBluetoothHelper
    {
        private static readonly Java.Util.UUID SerialPort = Java.Util.UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");
        /// <summary>
        /// A bonded device counts as a scanner when its name contains one of these substrings,
        /// case-sensitively; a name such as "X-RS420-2" matches.
        /// </summary>
        private static readonly string[] KnownScanners = { "LPR", "RS420", "AWR" };
        private readonly Context _context;
        private readonly IStatusBarNotificationHelper _statusBarNotificationHelper;
        private readonly IMorpheusNavigationService _navigationService;
        private BluetoothSocket _socket;
        /// <summary>
        /// Filled only from discovery events and keyed by name, so a later device with the same
        /// name replaces the earlier one; Pair can bond only names found here.
        /// </summary>
        private readonly Dictionary<string, BluetoothDevice> _discovered = new Dictionary<string, BluetoothDevice>();
        /// <summary>
        /// True from the start of a socket connect until it succeeds or fails; while it is set,
        /// Cancel does nothing.
        /// </summary>
        private bool _connecting;

        public BluetoothHelper(Context context, IBluetoothMonitor bluetoothMonitor, IStatusBarNotificationHelper statusBarNotificationHelper, IMorpheusNavigationService navigationService)
        {
            _context = context;
            _statusBarNotificationHelper = statusBarNotificationHelper;
            _navigationService = navigationService;
            bluetoothMonitor.DeviceStatusChanged += OnMonitorStatusChanged;
            // With any other monitor, DeviceDiscovered and DevicePaired never fire and the map
            // stays empty.
            if (bluetoothMonitor is IAndroidBluetoothMonitor androidMonitor)
            {
                androidMonitor.DeviceDiscovered += (s, e) =>
                {
                    // Devices without a name are still announced but are not stored, so they
                    // cannot be paired by name.
                    if (e.Device?.Name != null) _discovered[e.Device.Name] = e.Device;
                    DeviceDiscovered?.Invoke(this, new BluetoothDeviceEventArgs(e.BluetoothEvent, e.Device?.Name));
                };
                androidMonitor.DevicePaired += (s, e) => DevicePaired?.Invoke(this, new BluetoothDeviceEventArgs(e.BluetoothEvent, e.Device?.Name));
            }
        }

        public event AsyncEventHandler<string> Scanned;

        /// <summary>
        /// The last tag the reader read; empty, as the worklist takes "no tag", until one is read.
        /// </summary>
        public string Rfid { get; private set; } = string.Empty;
        public event EventHandler<BluetoothEventArgs> DeviceStatusChanged;
        public event EventHandler<BluetoothDeviceEventArgs> DeviceDiscovered;
        public event EventHandler<BluetoothDeviceEventArgs> DevicePaired;

        private static BluetoothAdapter Adapter => BluetoothAdapter.DefaultAdapter;

        public bool IsConnected => _socket?.IsConnected == true;
        public string ConnectedDevice { get; private set; } = string.Empty;
        public string LastConnectedDevice { get; private set; }
        public bool PreventCancel => _connecting;
        public bool ToggleEnabled => Adapter.IsEnabled;
        public List<string> PairedDevices => Adapter.BondedDevices.Select(d => d.Name).ToList();
        public List<string> PairedScanners => PairedDevices.Where(d => KnownScanners.Any(d.Contains)).ToList();

        public async Task<bool> Connect(string deviceName)
        {
            if (string.IsNullOrEmpty(deviceName)) return false;
            // Asking again for the device already connected keeps the current socket; asking for a
            // different one closes the current socket first.
            if (IsConnected && ConnectedDevice == deviceName) return true;
            if (IsConnected) Cancel();
            var device = Adapter.BondedDevices.FirstOrDefault(d => d.Name == deviceName);
            if (device == null) return false;
            _connecting = true;
            try
            {
                var socket = device.CreateRfcommSocketToServiceRecord(SerialPort);
                await socket.ConnectAsync();
                // The socket is stored only after ConnectAsync succeeds, so IsConnected stays
                // false while connecting and after an IOException.
                _socket = socket;
                ConnectedDevice = LastConnectedDevice = deviceName;
                // The read loop is not awaited and gets the local socket rather than the field; it
                // runs until ReadLineAsync returns null.
                _ = Task.Run(() => ReadTags(socket));
            }
            catch (IOException)
            {
                return false;
            }
            finally
            {
                _connecting = false;
            }
            // Reached only on success, because an IOException returns early; the finally block has
            // already cleared _connecting.
            _statusBarNotificationHelper.ShowStatusBarNotification(new StatusBarNotification { Type = NotificationType.ScannerStatus, Title = "RFID", Text = deviceName });
            DeviceStatusChanged?.Invoke(this, new BluetoothEventArgs(BluetoothEvent.DeviceConnected));
            return true;
        }

        public void Cancel()
        {
            if (PreventCancel || _socket == null) return;
            // The fields are cleared before Close, so IsConnected and ConnectedDevice read as
            // disconnected at once; LastConnectedDevice is kept.
            var socket = _socket;
            _socket = null;
            ConnectedDevice = string.Empty;
            socket.Close();
            _statusBarNotificationHelper.DismissStatusBarNotification(NotificationType.ScannerStatus);
        }

        /// <summary>
        /// Removes every Scanned handler at once, not just the caller's.
        /// </summary>
        public void Unsubscription() => Scanned = null;

        public void RefreshDevices() => StartDiscovery();

        public void StartDiscovery()
        {
            if (!Adapter.IsDiscovering) Adapter.StartDiscovery();
        }

        public void CancelDiscovery() => Adapter.CancelDiscovery();

        public bool Pair(string device)
        {
            if (Adapter.BondedDevices.Any(d => d.Name == device)) return true;
            if (Adapter.IsDiscovering) Adapter.CancelDiscovery();
            // Discovery is stopped before bonding. A null or undiscovered name gives false;
            // otherwise the result is what CreateBond returns.
            return device != null && _discovered.TryGetValue(device, out var found) && found.CreateBond();
        }

        private async Task ReadTags(BluetoothSocket socket)
        {
            // Each ASCII line is one tag: surrounding whitespace is trimmed and blank lines are
            // skipped, so "  ABC \r" yields "ABC".
            using var reader = new StreamReader(socket.InputStream, Encoding.ASCII);
            string line;
            while ((line = await reader.ReadLineAsync()) != null)
            {
                var tag = line.Trim();
                if (tag.Length == 0) continue;
                Rfid = tag;
                // Scanned is copied first, so Unsubscription clearing it between the check and the
                // call cannot cause a null call. Because the handlers are awaited, the next line
                // is read only after they finish.
                var handlers = Scanned;
                if (handlers != null) await handlers.InvokeAsync(this, tag);
            }
        }

        private void OnMonitorStatusChanged(object sender, BluetoothEventArgs e)
        {
            // The socket is dropped only when the monitor reports a disconnect and the socket
            // itself no longer reports a connection; the event is forwarded to subscribers in
            // every case.
            if (e.BluetoothEvent == BluetoothEvent.DeviceDisconnected && _socket != null && !_socket.IsConnected)
            {
                _socket = null;
                ConnectedDevice = string.Empty;
                _statusBarNotificationHelper.DismissStatusBarNotification(NotificationType.ScannerStatus);
            }
            DeviceStatusChanged?.Invoke(this, e);
        }
    }
}
