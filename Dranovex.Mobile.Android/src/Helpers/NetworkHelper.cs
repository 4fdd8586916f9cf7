/*
 * Combines two sources of connection state. The proxy answers whether the internet is reachable,
 * and the reachability monitor supplies the raw connection state and the change events that are
 * re-raised as NetworkStatusChanged.
 */
using System;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Notifications;
using Dranovex.Mobile.Infrastructure.Network;

namespace Dranovex.Mobile.Android.Helpers
{
    /// <summary>
    /// Connection checks over the reachability monitor; a failed check can tell the user there is no connection.
    /// </summary>
    public class NetworkHelper : INetworkHelper
    {
        private readonly IReachabilityMonitor _reachabilityMonitor;
        private readonly INotificationHelper _notificationHelper;
        private readonly INetworkHelperProxy _networkHelperProxy;

        public NetworkHelper(IReachabilityMonitor reachabilityMonitor, INotificationHelper notificationHelper, INetworkHelperProxy networkHelperProxy)
        {
            _reachabilityMonitor = reachabilityMonitor;
            _notificationHelper = notificationHelper;
            _networkHelperProxy = networkHelperProxy;
            // Subscribers get plain EventArgs and must read IsInternetConnectionAvailable or call
            // CheckConnection to learn the new state.
            _reachabilityMonitor.ReachabilityChanged += (s, e) => NetworkStatusChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler NetworkStatusChanged;

        public bool IsInternetConnectionAvailable => _networkHelperProxy.IsInternetConnectionAvailable;

        public bool CheckConnection(bool showMessage = true, bool forceRefresh = false, bool needInternet = true, bool application = false)
        {
            // With needInternet false, any state other than Disconnected counts as connected; with
            // true, only the proxy's answer counts.
            var connected = needInternet ? IsInternetConnectionAvailable : _reachabilityMonitor.ConnectionState != ConnectionState.Disconnected;
            // The no-connection notice is shown only on a failed check with showMessage set, and
            // the result is returned either way.
            if (!connected && showMessage)
                _notificationHelper.ShowNoConnectionNotification();
            return connected;
        }
    }
}
