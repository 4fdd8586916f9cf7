/*
 * Bluetooth event arguments that also carry the name of the device the event concerns.
 */
namespace Dranovex.Mobile.Application.Helpers
{
    public class BluetoothDeviceEventArgs : BluetoothEventArgs
    {
        public string DeviceName { get; set; }

        public BluetoothDeviceEventArgs(BluetoothEvent bluetoothEvent, string deviceName) : base(bluetoothEvent)
        {
            DeviceName = deviceName;
        }
    }
}
