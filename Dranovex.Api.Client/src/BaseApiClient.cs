/*
 * Builds the shared setup that the API clients inherit. The constructor puts ClientType and
 * ClientVersion headers on the REST client and creates the authentication and OpenID Connect
 * clients over that same REST client. Only when a listener is given does it subscribe to the
 * listener's refresh signal and to the REST client's request notifications, forwarding each
 * notification back to the listener. AuthenticateAsync hands the REST client to a strategy, which
 * may set the Authorization header that later calls then carry.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models.Auth;

namespace Dranovex.Api.Client
{
    public abstract class BaseApiClient
    {
        protected readonly IRestClient RestClient;
        protected readonly IApiClientListener ApiClientListener;
        protected readonly ClientInformation ClientInformation;

        public BaseApiClient(IRestClient restClient, ClientInformation clientInformation,
            IApiClientListener listener = null)
        {
            RestClient = restClient;
            ClientInformation = clientInformation;
            ApiClientListener = listener;
            Authentication = new AuthClient(RestClient);
            OpenIdConnect = new OpenIdConnect(RestClient);
            RestClient.AddOrUpdateHeader("ClientType", string.Format("{0}", this.ClientInformation.ClientType));
            RestClient.AddOrUpdateHeader("ClientVersion", this.ClientInformation.ClientVersion);

            // Without a listener neither event is subscribed, so AutoRefreshToken has no effect
            // and request notifications are not forwarded.
            if (ApiClientListener != null)
            {
                ApiClientListener.RefreshTokenRequired += OnRefreshTokenRequired;
                RestClient.RequestPerformed += OnRequestPerformed;
            }
        }

        public IAuthClient Authentication { get; }
        public IOpenIdConnect OpenIdConnect { get; }

        public bool AutoRefreshToken { get; set; }

        public async Task<RestResult<LoginTokenDto>> AuthenticateAsync(IAuthenticationStrategy authenticationStrategy)
        {
            return await authenticationStrategy.Authenticate(RestClient);
        }

        /// <summary>
        /// This is an async void handler, so the code that raised the event cannot await the
        /// refresh or catch an exception from it.
        /// </summary>
        private async void OnRefreshTokenRequired(object sender, System.EventArgs e)
        {
            if (AutoRefreshToken)
            {
                await Authentication.RefreshTokenAsync();
            }
        }

        private void OnRequestPerformed(object sender, RequestInfo requestInfo)
        {
            _ = requestInfo.HttpStatus;
            ApiClientListener?.RaiseRequestPerformed(requestInfo);
        }
    }
}
