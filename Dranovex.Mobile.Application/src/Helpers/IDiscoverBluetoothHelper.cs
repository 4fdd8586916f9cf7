/*
 * Adds discovery to IBluetoothHelper: start and cancel, discovered and paired events, and Pair by
 * device name. Listing IScanner<string> again changes nothing, since IBluetoothHelper already
 * inherits it.
 */
using System;
using Microsoft.VisualStudio.Threading;

namespace Dranovex.Mobile.Application.Helpers
{
    public interface IDiscoverBluetoothHelper : IBluetoothHelper, IScanner<string>
    {
        void StartDiscovery();
        void CancelDiscovery();

        event EventHandler<BluetoothDeviceEventArgs> DeviceDiscovered;
        event EventHandler<BluetoothDeviceEventArgs> DevicePaired;
        
        bool Pair(string device);
    }
}
