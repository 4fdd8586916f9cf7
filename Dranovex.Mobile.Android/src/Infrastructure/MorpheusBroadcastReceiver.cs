/*
 * Turns Android broadcast intents into .NET events. Every intent raises BroadcastReceived.
 * Bond-state changes and ACL disconnects also raise BluetoothEventReceived with a mapped event
 * kind. Device-found intents, and bond changes that reach Bonded, raise
 * DiscoverBluetoothEventReceived with the BluetoothDevice taken from the intent extras.
 * GetBluetoothEventArgs holds the action-to-event mapping that OnReceive checks.
 */
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Android.Helpers;
using System;

namespace Dranovex.Mobile.Android.Infrastructure
{
    [BroadcastReceiver]
    public class MorpheusBroadcastReceiver : BroadcastReceiver
    {
        public event EventHandler BroadcastReceived;
        public event EventHandler<BluetoothEventArgs> BluetoothEventReceived;
        public event EventHandler<DiscoverBluetoothEventArgs> DiscoverBluetoothEventReceived;

        public override void OnReceive(Context context, Intent intent)
        {
            // Resolves the action once into a Bluetooth event. Actions with no Bluetooth meaning
            // map to NotSet.
            var bluetoothEventArgs = GetBluetoothEventArgs(intent.Action);
            // Fires for every received intent, not just Bluetooth ones. ReachabilityMonitor
            // depends on this for connectivity changes.
            BroadcastReceived?.Invoke(this, EventArgs.Empty);
            // Subscribers get a second instance built from the same action, not
            // bluetoothEventArgs, though both carry the same event kind.
            if (bluetoothEventArgs.BluetoothEvent != BluetoothEvent.NotSet)
                BluetoothEventReceived?.Invoke(this, GetBluetoothEventArgs(intent.Action));

            // ActionFound maps to NotSet, so a found device raises only the discovery event and
            // not BluetoothEventReceived.
            if (intent.Action == BluetoothDevice.ActionFound)
            {
                var device = (BluetoothDevice)intent.GetParcelableExtra(BluetoothDevice.ExtraDevice);
                DiscoverBluetoothEventReceived?.Invoke(this, new DiscoverBluetoothEventArgs(BluetoothEvent.DeviceDiscovered, device));
            }

            // A bond change to Bonded raises both BluetoothEventReceived and
            // DiscoverBluetoothEventReceived, each as PairedStatusChange.
            if (intent.Action == BluetoothDevice.ActionBondStateChanged)
            {
                var device = (BluetoothDevice)intent.GetParcelableExtra(BluetoothDevice.ExtraDevice);
                // Only transitions into Bonded are forwarded as discovery events. Unbonding and
                // bonding-in-progress are dropped.
                if (device.BondState == Bond.Bonded)
                    DiscoverBluetoothEventReceived?.Invoke(this, new DiscoverBluetoothEventArgs(BluetoothEvent.PairedStatusChange, device));
            }
        }

        /// <summary>
        /// Only two actions are mapped. Any other action, including ActionFound, returns NotSet,
        /// which OnReceive treats as having no Bluetooth event.
        /// </summary>
        private BluetoothEventArgs GetBluetoothEventArgs(string action)
        {
            var bluetoothEvent = BluetoothEvent.NotSet;
            switch (action)
            {
                case BluetoothDevice.ActionBondStateChanged:
                    bluetoothEvent = BluetoothEvent.PairedStatusChange;
                    break;
                case BluetoothDevice.ActionAclDisconnected:
                    bluetoothEvent = BluetoothEvent.DeviceDisconnected;
                    break;
            }
            return new BluetoothEventArgs(bluetoothEvent);
        }
    }
}
