/*
 * Event arguments carrying a BluetoothEvent value, set at construction and read-only afterward.
 */
using System;
namespace Dranovex.Mobile.Application.Helpers
{
    public class BluetoothEventArgs : EventArgs
    {
        public BluetoothEventArgs(BluetoothEvent bluetoothEvent)
        {
            BluetoothEvent = bluetoothEvent;
        }

        public BluetoothEvent BluetoothEvent { get; }
    }
}
