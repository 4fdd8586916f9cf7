/*
 * Extends IScanner<string> with a device status event and read-only Bluetooth state: a connection
 * flag, connected and last connected device names, paired device and paired scanner lists, a
 * toggle flag and an Rfid string, plus RefreshDevices.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Threading;

namespace Dranovex.Mobile.Application.Helpers
{
    public interface IBluetoothHelper : IScanner<string>
    {
        event EventHandler<BluetoothEventArgs> DeviceStatusChanged;

        bool IsConnected { get; }

        string ConnectedDevice { get; }

        List<string> PairedDevices { get; }

        List<string> PairedScanners { get; }

        bool ToggleEnabled { get; }

        string LastConnectedDevice { get; }

        string Rfid { get; }

        void RefreshDevices();
    }
}
