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
        /// forceRefresh requests a fresh check rather than the cached state. showMessage shows the
        /// offline message when there is no connection; needInternet and application are the
        /// names other callers give: internet reach is wanted (the default), and whether the
        /// check is for the app as a whole.
        /// </summary>
        bool CheckConnection(bool showMessage = true, bool forceRefresh = false, bool needInternet = true, bool application = false);
    }
}
