using System;
namespace Dranovex.Mobile.Application.Helpers
{
    /// <summary>
    /// Connectivity state; NetworkStatusChanged fires when it changes.
    /// </summary>
    public interface INetworkHelper
    {
        bool IsInternetConnectionAvailable { get; }
        event EventHandler NetworkStatusChanged;
        /// <summary>
        /// forceRefresh requests a fresh check rather than the cached state.
        /// </summary>
        bool CheckConnection(bool showToastIfNoConnection, bool forceRefresh=false);
    }
}
