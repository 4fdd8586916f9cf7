/*
 * Fetches the legal documents shown to users as HTML and records acceptance of the user agreement.
 * Each getter asks for a fixed .html file under agreements and adds a clientType query unless the
 * type is NotSet. Accepting is the one call with a side effect: on success it writes the returned
 * token into the Authorization header of the injected IRestClient, so later requests through that
 * same client carry it.
 */
namespace Dranovex.Api.Client.Clients
{
    using System.Threading.Tasks;
    using RestClient;
    using Result;
    using Shared.Models.Auth;
    using Shared.Models.Ops;
    using Dranovex.Models.Ops;
    using Interfaces;

    public class ServiceAgreementClient : IServiceAgreementClient
    {
        /* Request Uri Templates */
        private const string BaseUri = "agreements";
        private readonly IRestClient _restClient;

        /* Initialized at construction */

        #region Ctor

        public ServiceAgreementClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        #endregion


        /// <summary>
        /// ClientType.NotSet omits the query entirely, so the server picks its default document.
        /// The other agreement getters below follow the same rule.
        /// </summary>
        public async Task<RestResult<string>> GetUserAgreementAsHtmlAsync(ClientType clientType) =>
            await _restClient.GetAsync<string>(
                $"agreements/userAgreement.html{(clientType == ClientType.NotSet ? string.Empty : $"?clientType={clientType}")}");

        /// <summary>
        /// Any member other than NotSet is rendered by its name, giving
        /// privacyPolicy.html?clientType={name}.
        /// </summary>
        public async Task<RestResult<string>> GetPrivacyPolicyAsHtmlAsync(ClientType clientType) =>
            await _restClient.GetAsync<string>(
                $"agreements/privacyPolicy.html{(clientType == ClientType.NotSet ? string.Empty : $"?clientType={clientType}")}");

        public async Task<RestResult<string>> GetUserDataReleaseAgreementAsHtmlAsync(ClientType clientType) =>
            await _restClient.GetAsync<string>(
                $"agreements/dra.html{(clientType == ClientType.NotSet ? string.Empty : $"?clientType={clientType}")}");

        public async Task<RestResult<string>> GetTermsAndConditionsAsHtmlAsync(ClientType clientType) =>
            await _restClient.GetAsync<string>(
                $"agreements/termsAndConditions.html{(clientType == ClientType.NotSet ? string.Empty : $"?clientType={clientType}")}");

        public async Task<RestResult<string>> GetEulaAsHtmlAsync(ClientType clientType) =>
            await _restClient.GetAsync<string>(
                $"agreements/eula.html{(clientType == ClientType.NotSet ? string.Empty : $"?clientType={clientType}")}");

        public async Task<RestResult<LoginTokenDto>> AcceptUserAgreementAsync(AgreementAcceptanceDto acceptanceDto)
        {
            // Posts the acceptance dto and reads a LoginTokenDto from the response body.
            var response = await _restClient.PostAsync<LoginTokenDto>($"agreements/accept", acceptanceDto);
            // The header value is the word bearer, a space, then the token. On a failed result the
            // header is left unchanged and the failed response is still returned.
            if (response.IsSuccessResult) _restClient.AddOrUpdateHeader("Authorization", $"bearer {response.SuccessValue.Token}");
            return response;
        }

    }
}
