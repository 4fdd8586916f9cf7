/*
 * Adds Android events to the shared Bluetooth monitor contract for discovered and paired devices,
 * each carrying DiscoverBluetoothEventArgs.
 */
using System;
using Android.Bluetooth;
using Dranovex.Mobile.Application.Helpers;

namespace Dranovex.Mobile.Android.Helpers
{
    public interface IAndroidBluetoothMonitor : IBluetoothMonitor
    {
        event EventHandler<DiscoverBluetoothEventArgs> DeviceDiscovered;
        event EventHandler<DiscoverBluetoothEventArgs> DevicePaired;
    }
}
