/*
 * Relays Android Bluetooth broadcasts to subscribers as three .NET events. The constructor
 * registers a receiver with the given context for bond-state changes, ACL disconnects, found
 * devices, and discovery start and finish. The receiver's status events pass straight through,
 * while its discovery events are sorted by their BluetoothEvent kind into DeviceDiscovered or
 * DevicePaired. Dispose detaches both handlers and unregisters the receiver, ending the flow of
 * events.
 */
using System;
using Android.Bluetooth;
using Android.Content;
using Dranovex.Mobile.Android.Helpers;
using Dranovex.Mobile.Application.Helpers;
using BluetoothEventArgs = Dranovex.Mobile.Application.Helpers.BluetoothEventArgs;

namespace Dranovex.Mobile.Android.Infrastructure
{
    public class BluetoothMonitor : IAndroidBluetoothMonitor
    {
        private readonly ContextWrapper _contextWrapper;
        private readonly MorpheusBroadcastReceiver _broadcastReceiver;

        public BluetoothMonitor(ContextWrapper contextWrapper)
        {
            _contextWrapper = contextWrapper;
            _broadcastReceiver = new MorpheusBroadcastReceiver();
            // Handlers are attached before RegisterReceiver runs, so no broadcast can arrive with
            // nothing listening.
            _broadcastReceiver.BluetoothEventReceived += OnStatusChanged;
            _broadcastReceiver.DiscoverBluetoothEventReceived += OnDiscoverBluetoothEventRaised;
            var intentFilter = new IntentFilter();
            intentFilter.AddAction(BluetoothDevice.ActionBondStateChanged);
            intentFilter.AddAction(BluetoothDevice.ActionAclDisconnected);
            intentFilter.AddAction(BluetoothDevice.ActionFound);
            intentFilter.AddAction(BluetoothAdapter.ActionDiscoveryStarted);
            intentFilter.AddAction(BluetoothAdapter.ActionDiscoveryFinished);

            // Registration happens in the constructor, so events can fire as soon as the object
            // exists.
            _contextWrapper.RegisterReceiver(_broadcastReceiver, intentFilter);
        }

        public event EventHandler<BluetoothEventArgs> DeviceStatusChanged;
        public event EventHandler<DiscoverBluetoothEventArgs> DeviceDiscovered;
        public event EventHandler<DiscoverBluetoothEventArgs> DevicePaired;
        public void Dispose()
        {
            if (_broadcastReceiver == null)
                return;
            // Handlers are removed before unregistering, so the receiver no longer calls into this
            // monitor.
            _broadcastReceiver.BluetoothEventReceived -= OnStatusChanged;
            _broadcastReceiver.DiscoverBluetoothEventReceived -= OnDiscoverBluetoothEventRaised;
            _contextWrapper.UnregisterReceiver(_broadcastReceiver);
        }
        private void OnStatusChanged(object sender, BluetoothEventArgs e)
        {
            // Re-raised with this monitor as the sender, so subscribers never see the internal
            // receiver.
            DeviceStatusChanged?.Invoke(this, e);
        }
        private void OnDiscoverBluetoothEventRaised(object sender, DiscoverBluetoothEventArgs e)
        {
            // The two checks test the same field, so at most one event fires. Any other kind is
            // dropped.
            if (e.BluetoothEvent == BluetoothEvent.DeviceDiscovered)
            {
                DeviceDiscovered?.Invoke(this, e);
            }
            if (e.BluetoothEvent == BluetoothEvent.PairedStatusChange)
            {
                DevicePaired?.Invoke(this, e);
            }
           
        }
    }
}
