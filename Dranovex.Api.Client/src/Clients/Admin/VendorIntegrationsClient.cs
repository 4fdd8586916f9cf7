/*
 * Wraps an injected IRestClient to read, create, update and delete vendor integrations over HTTP.
 * Each method awaits one call on the shared client and passes its RestResult back. Reads and
 * create return typed DTOs, while update and delete read the body as a string and reduce it to a
 * bool result with ToBooleanRestResult. Company-scoped routes join the three path constants with
 * the ids; for example, company 7 and integration 12 give admin/companies/7/vendorIntegrations/12.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Admin
{
    /// <summary>
    /// Vendor integrations are managed per company under the admin route, while the full listing
    /// uses the bare vendorIntegrations route.
    /// </summary>
    public class VendorIntegrationsClient : IVendorIntegrationsClient
    {
        /// <summary>
        /// These three segments are joined in this order by every company-scoped call, so changing
        /// one moves all of those routes at once.
        /// </summary>
        private const string BaseAdminUri = "admin";
        private const string BaseCompanyUri = "companies";
        private const string BaseVendorIntegrationUri = "vendorIntegrations";

        /// <summary>
        /// Assigned once in the constructor and shared by every method; no other state is kept
        /// between calls.
        /// </summary>
        private readonly IRestClient _restClient;

        public VendorIntegrationsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<QueryResultDto<VendorIntegrationDto>>> GetVendorIntegrationsByCompanyAsync(
            ulong companyId, QueryDto queryDto)
        {
            var queryString = queryDto.AsQueryString();

            // The query string is appended after the question mark as returned. For example, a DTO
            // yielding page=2 for company 5 requests admin/companies/5/vendorIntegrations?page=2.
            return await _restClient.GetAsync<QueryResultDto<VendorIntegrationDto>>(
                    $"{BaseAdminUri}/{BaseCompanyUri}/{companyId}/{BaseVendorIntegrationUri}?{queryString}");
        }

        /// <summary>
        /// Fetches the API key as its own sub-resource, kept separate from the integration DTO.
        /// </summary>
        public async Task<RestResult<VendorIntegrationApiKeyDto>> GetVendorIntegrationApiKeyAsync(
            ulong companyId, ulong vendorIntegrationId)
        {           

            return await _restClient.GetAsync<VendorIntegrationApiKeyDto>(
                    $"{BaseAdminUri}/{BaseCompanyUri}/{companyId}/{BaseVendorIntegrationUri}/{vendorIntegrationId}/apiKey");
        }


        public async Task<RestResult<VendorIntegrationDto>> GetVendorIntegrationAsync(
            ulong companyId, ulong vendorIntegrationId)
        {

            return await _restClient.GetAsync<VendorIntegrationDto>(
                    $"{BaseAdminUri}/{BaseCompanyUri}/{companyId}/{BaseVendorIntegrationUri}/{vendorIntegrationId}");
        }

        /// <summary>
        /// Posts to the collection path without an integration id, and the created integration
        /// comes back as the result payload.
        /// </summary>
        public async Task<RestResult<VendorIntegrationDto>> CreateVendorIntegrationAsync(
            ulong companyId,
            VendorIntegrationUpsertDto vendorIntegrationUpsertDto)
        {

            return await _restClient.PostAsync<VendorIntegrationDto>(
                    $"{BaseAdminUri}/{BaseCompanyUri}/{companyId}/{BaseVendorIntegrationUri}", vendorIntegrationUpsertDto);
        }

        /// <summary>
        /// Returns a plain IEnumerable rather than a QueryResultDto, so no paging data comes back.
        /// With all defaults the request is
        /// vendorIntegrations?find=&amp;includeDeleted=False&amp;populateUsagePlan=True.
        /// </summary>
        public async Task<RestResult<IEnumerable<VendorIntegrationDto>>> GetAllVendorIntegrationsAsync(
            string find = null,
            bool includeDeleted = false,
            bool populateUsagePlan = true)
        {

            // Flags are written as True or False by bool formatting; a null find is sent empty,
            // and find is escaped.
            return await _restClient.GetAsync<IEnumerable<VendorIntegrationDto>>(
                    $"{BaseVendorIntegrationUri}?find={System.Uri.EscapeDataString(find ?? string.Empty)}&includeDeleted={includeDeleted}&populateUsagePlan={populateUsagePlan}");
        }

        /// <summary>
        /// Update reports only success as a bool and discards the response body.
        /// </summary>
        public async Task<RestResult<bool>> UpdateAsync(ulong companyId, ulong vendorIntegrationId,
            VendorIntegrationUpsertDto vendorIntegration)
        {
            return (await _restClient.PutAsync<string>(
                    $"{BaseAdminUri}/{BaseCompanyUri}/{companyId}/{BaseVendorIntegrationUri}/{vendorIntegrationId}", vendorIntegration))
                .ToBooleanRestResult();
        }

        /// <summary>
        /// Uses the same route and payload as GetVendorIntegrationAsync.
        /// </summary>
        public async Task<RestResult<VendorIntegrationDto>> GetByIdAsync(ulong companyId,
            ulong vendorIntegrationId)
        {
            return await _restClient.GetAsync<VendorIntegrationDto>(
                    $"{BaseAdminUri}/{BaseCompanyUri}/{companyId}/{BaseVendorIntegrationUri}/{vendorIntegrationId}");
        }


        /// <summary>
        /// Targets the same path as GetByIdAsync and UpdateAsync, so all three routes must change
        /// together.
        /// </summary>
        public async Task<RestResult<bool>> DeleteAsync(ulong companyId, ulong vendorIntegrationId)
        {
            return (await _restClient.DeleteAsync<string>(
                    $"{BaseAdminUri}/{BaseCompanyUri}/{companyId}/{BaseVendorIntegrationUri}/{vendorIntegrationId}"))
                .ToBooleanRestResult();
        }
    }
}
