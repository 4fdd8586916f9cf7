/*
 * Kinds of Bluetooth device status change, with NotSet as the default value.
 */
namespace Dranovex.Mobile.Application.Helpers
{
    public enum BluetoothEvent
    {
        NotSet,
        PairedStatusChange,
        DeviceDisconnected,
        DeviceConnected,
        DeviceDiscovered
    }
}
