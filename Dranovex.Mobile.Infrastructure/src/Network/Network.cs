using System;

namespace Dranovex.Mobile.Infrastructure.Network
{
    public enum ConnectionState
    {
        Disconnected = 0,
        NotReachable = Disconnected,
        WifiConnection,
        CellNetwork
    }

    /// <summary>
    /// The device's network state, from the platform.
    /// </summary>
    public interface IReachabilityMonitor
    {
        ConnectionState ConnectionState { get; }

        event EventHandler ReachabilityChanged;
    }

    public interface INetworkHelperProxy
    {
        bool IsInternetConnectionAvailable { get; }
    }

    /// <summary>
    /// Whether the device can reach the internet, as the reachability monitor sees it.
    /// </summary>
    public class NetworkHelperProxy : INetworkHelperProxy
    {
        private readonly IReachabilityMonitor _reachabilityMonitor;

        public NetworkHelperProxy(IReachabilityMonitor reachabilityMonitor)
        {
            _reachabilityMonitor = reachabilityMonitor;
        }

        public bool IsInternetConnectionAvailable => _reachabilityMonitor.ConnectionState != ConnectionState.Disconnected;
    }
}
