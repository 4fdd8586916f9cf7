/*
 * Reports whether the device has a network and what kind, and raises ReachabilityChanged when that
 * changes. The constructor registers a receiver for system connectivity broadcasts, and each
 * broadcast re-reads the active network.
 */
using System;
using Android.Content;
using Android.Net;
using Dranovex.Mobile.Infrastructure.Network;

namespace Dranovex.Mobile.Android.Infrastructure
{
	public class ReachabilityMonitor : IReachabilityMonitor
	{
		private readonly ContextWrapper _contextWrapper;
		private ConnectionState _state;

		public ReachabilityMonitor(ContextWrapper contextWrapper)
		{
			_contextWrapper = contextWrapper;
			var broadcastReceiver = new MorpheusBroadcastReceiver();
			broadcastReceiver.BroadcastReceived -= OnNetworkStatusChanged;
			broadcastReceiver.BroadcastReceived += OnNetworkStatusChanged;
			contextWrapper.RegisterReceiver(broadcastReceiver, new IntentFilter(ConnectivityManager.ConnectivityAction));
		}

		public ConnectionState ConnectionState => GetInternetConnectionStatus();
		public event EventHandler ReachabilityChanged;

		private ConnectionState GetInternetConnectionStatus()
		{
			var connectivityManager = (ConnectivityManager)_contextWrapper.GetSystemService(ContextWrapper.ConnectivityService);
			var activeConnection = connectivityManager.ActiveNetworkInfo;
			if (activeConnection == null || !activeConnection.IsConnectedOrConnecting)
				return ConnectionState.NotReachable;

			// Any connected or connecting type other than Wifi, such as mobile or ethernet, counts
			// as CellNetwork.
			return activeConnection.Type == ConnectivityType.Wifi ? ConnectionState.WifiConnection : ConnectionState.CellNetwork;
		}

		private void OnNetworkStatusChanged(object sender, EventArgs e)
		{
			var oldState = _state;
			_state = GetInternetConnectionStatus();

			// Switching between Wifi and CellNetwork in either direction keeps the device online,
			// so it is not reported; for example Wifi to NotReachable fires the event, while Wifi
			// to CellNetwork only updates _state.
			var isStationaryTransition = _state == ConnectionState.WifiConnection && oldState == ConnectionState.CellNetwork || oldState == ConnectionState.WifiConnection && _state == ConnectionState.CellNetwork;
			if (oldState != _state && !isStationaryTransition)
			{
				ReachabilityChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}
