/*
 * Pairs each event with a Raise method, so code that holds the listener can fire request-performed
 * and token-refresh notifications.
 */
using System;

namespace Dranovex.Api.Client
{
    public interface IApiClientListener
    {
        event EventHandler<RestClient.RequestInfo> RequestPerformed;
        event EventHandler RefreshTokenRequired;
        void RaiseRefreshTokenRequired();
        void RaiseRequestPerformed(RestClient.RequestInfo info);
    }
}
