/*
 * Calls the vendor-integration endpoints, mostly under dairies/{dairyId}/vendorIntegrations, plus
 * one install path without a dairy segment and one query under the admin prefix. Each method only
 * assembles a path, sometimes adding a query string from a QueryDto, and awaits a single REST call
 * whose result it returns unchanged. No state is shared besides the injected client, so the calls
 * need no particular order.
 */
namespace Dranovex.Api.Client.Clients
{
    using System.Threading.Tasks;
    using Interfaces;
    using RestClient;
    using Result;
    using Shared.Models;
    using Shared.Models.Auth;
    using Shared.Models.Ops;

    public class DairyVendorIntegrationsClient: IDairyVendorIntegrationsClient
    {
        /// <summary>
        /// The base API URI (for admin search) used by this client. SEE: http://{ApiHost}/admin
        /// </summary>
        private const string BaseAdminUri = "admin";

        /// <summary>
        /// The dairy base API URI: dairies/{dairyId}/vendorIntegrations .
        /// </summary>
        private const string BaseDairyUri = "dairies";

        /// <summary>
        /// The base API URI (dairy connections)
        /// SEE: http://{ApiHost}/dairies/{dairyId}/vendorIntegrations .
        /// </summary>
        private const string BaseVendorIntegrationUri = "vendorIntegrations";

        private readonly IRestClient _restClient;

        public DairyVendorIntegrationsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<QueryResultDto<DairyVendorIntegrationDto>>> GetInstalledVendorIntegrationsAsync(
             ulong dairyId, QueryDto queryDto)
        {
            // Example: dairy 3 yields dairies/3/vendorIntegrations?{queryString}, with the query
            // text taken exactly as AsQueryString produces it.
            var queryString = queryDto.AsQueryString();
            return await _restClient.GetAsync<QueryResultDto<DairyVendorIntegrationDto>>($"{BaseDairyUri}/{dairyId}/{BaseVendorIntegrationUri}?{queryString}");
        }

        public async Task<RestResult<DairyVendorIntegrationDto>> InstallVendorIntegrationAsync(
            ulong dairyId, DairyVendorIntegrationUpsertDto dairyVendorIntegrationUpsertDto)
        {
            return await _restClient.PostAsync<DairyVendorIntegrationDto>($"{BaseDairyUri}/{dairyId}/{BaseVendorIntegrationUri}/install", dairyVendorIntegrationUpsertDto);
        }

        public async Task<RestResult<DairyVendorIntegrationDto>> InstallVendorIntegrationViaTokenAsync()
        {
            // Neither a dairy id nor a body is sent, and the path is
            // dairies/vendorIntegrations/install, distinct from the per-dairy install above.
            return await _restClient.PostAsync<DairyVendorIntegrationDto>($"{BaseDairyUri}/{BaseVendorIntegrationUri}/install");
        }

        public async Task<RestResult<bool>> UninstallVendorIntegrationAsync(ulong dairyId, ulong vendorIntegrationId)
        {
            // The DeleteAsync<bool> result is returned directly, without the ToBooleanRestResult
            // step the technician delete uses.
            return await _restClient.DeleteAsync<bool>($"{BaseDairyUri}/{dairyId}/{BaseVendorIntegrationUri}/{vendorIntegrationId}");
        }

        public async Task<RestResult<TokenDto>> GenerateVendorIntegrationInstallationTokenAsync(
            ulong dairyId, ulong vendorIntegrationId)
        {
            // This path equals the one GetDairyVendorIntegrationAsync reads, so only the POST verb
            // here separates generating a token from fetching the integration.
            var uri = $"{BaseDairyUri}/{dairyId}/{BaseVendorIntegrationUri}/{vendorIntegrationId}";
            return await _restClient.PostAsync<TokenDto>(uri);
        }

        public async Task<RestResult<CollectionDto<VendorIntegrationConnectedDairyDto>>> GetConnectedDairiesAsync()
        {
            // A literal path with no dairy or integration id, unlike the overload below that
            // filters by integration under the admin prefix.
            return await _restClient.GetAsync<CollectionDto<VendorIntegrationConnectedDairyDto>>("vendorIntegrations/connectedDairies");
        }

        public async Task<RestResult<QueryResultDto<VendorIntegrationConnectedDairyDto>>> GetConnectedDairiesAsync(
            ulong vendorIntegrationId, QueryDto queryDto)
        {
            // Example: integration 4 requests admin/vendorIntegrations/4/connectedDairies?{query},
            // paged as a QueryResultDto rather than the plain collection above.
            return await _restClient.GetAsync<QueryResultDto<VendorIntegrationConnectedDairyDto>>($"{BaseAdminUri}/{BaseVendorIntegrationUri}/{vendorIntegrationId}/connectedDairies?{queryDto.AsQueryString()}");
        }

        public async Task<RestResult<DairyVendorIntegrationDto>> GetDairyVendorIntegrationAsync(ulong dairyId, ulong vendorIntegrationId)
        {
            return await _restClient.GetAsync<DairyVendorIntegrationDto>($"{BaseDairyUri}/{dairyId}/{BaseVendorIntegrationUri}/{vendorIntegrationId}");
        }
    }
}
