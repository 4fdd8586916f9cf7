/*
 * Exposes only a Bluetooth device status event, the same event IBluetoothHelper declares.
 */
using System;

namespace Dranovex.Mobile.Application.Helpers
{
    public interface IBluetoothMonitor
    {
        event EventHandler<BluetoothEventArgs> DeviceStatusChanged;
    }

}
