using Android.Bluetooth;
using Dranovex.Mobile.Application.Helpers;

namespace Dranovex.Mobile.Android.Helpers
{
    /// <summary>
    /// A Bluetooth event about one device (found, paired).
    /// </summary>
    public class DiscoverBluetoothEventArgs : BluetoothEventArgs
    {
        public DiscoverBluetoothEventArgs(BluetoothEvent bluetoothEvent, BluetoothDevice device) : base(bluetoothEvent)
        {
            Device = device;
        }

        public BluetoothDevice Device { get; }
    }
}
