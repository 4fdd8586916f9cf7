/*
 * Relays two client-level notifications to subscribers: the Raise methods fire
 * RefreshTokenRequired and RequestPerformed, and raising one with no handler attached does
 * nothing.
 */
using System;
using Dranovex.Api.Client.RestClient;

namespace Dranovex.Api.Client
{
    public class ApiClientListener : IApiClientListener
    {
        public event EventHandler<RequestInfo> RequestPerformed;
        public event EventHandler RefreshTokenRequired;

        public void RaiseRefreshTokenRequired()
        {
            RefreshTokenRequired?.Invoke(this, System.EventArgs.Empty);
        }

        public void RaiseRequestPerformed(RequestInfo info)
        {
            RequestPerformed?.Invoke(this, info);
        }
    }
}
