using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Admin
{
    /// <summary>
    /// DranovexApi client, handles communication by calling Dranovex Api.
    /// </summary>
    public interface IVendorIntegrationsClient
    {
        /// <summary>
        /// Gets all vendor integrations.
        /// </summary>
        /// <returns>A collection of vendor integrations.</returns>
        [Get("/vendorintegrations")]
        Task<RestResult<IEnumerable<VendorIntegrationDto>>> GetAllVendorIntegrationsAsync(
            string find = null, bool includeDeleted = false, [AliasAs("getUsagePlan")] bool populateUsagePlan = true);

        /// <summary>
        /// Gets a vendor integration by id
        /// </summary>
        /// <param name="companyId">The id of the company associated with the vendor integration</param>
        /// <param name="vendorIntegrationId">The id of the vendor integration</param>
        /// <returns>A vendor integration object.</returns>
        [Get("/company/{companyId}/vendorintegrations/{vendorIntegrationId}")]
        Task<RestResult<VendorIntegrationDto>> GetVendorIntegrationAsync(ulong companyId, ulong vendorIntegrationId);

        /// <summary>
        /// Gets a vendor integrations for a specific company id.
        /// </summary>
        /// <param name="companyId">The id of the company.</param>
        /// <param name="queryDto">The query parameters.</param>
        /// <returns>A vendor integration object.</returns>
        [Get("/company/{companyId}/vendorintegrations")]
        Task<RestResult<QueryResultDto<VendorIntegrationDto>>> GetVendorIntegrationsByCompanyAsync(
            ulong companyId, [Query(CollectionFormat.Multi)] QueryDto queryDto);

        /// <summary>
        /// Creates a vendor integration for a company.
        /// </summary>
        /// <param name="companyId">The id of the company</param>
        /// <param name="vendorIntegrationUpsertDto">The vendor integration object</param>
        /// <returns>The vendor integration</returns>
        [Post("/company/{companyId}/vendorintegrations")]
        Task<RestResult<VendorIntegrationDto>> CreateVendorIntegrationAsync(ulong companyId, VendorIntegrationUpsertDto vendorIntegrationUpsertDto);

        /// <summary>
        /// Updates a vendor integration for a company.
        /// </summary>
        /// <param name="companyId">The id of the company</param>
        /// <param name="vendorIntegrationId">The id of the vendor integration to update</param>
        /// <param name="vendorIntegration">The vendor integration object</param>
        /// <returns>Success result.</returns>
        [Put("/company/{companyId}/vendorintegrations/{vendorIntegrationId}")]
        Task<RestResult<bool>> UpdateAsync(ulong companyId, ulong vendorIntegrationId, VendorIntegrationUpsertDto vendorIntegration);

        /// <summary>
        /// Gets a vendor integration by id
        /// </summary>
        /// <param name="companyId">The id of the company associated with the vendor integration</param>
        /// <param name="vendorIntegrationId">The id of the vendor integration</param>
        /// <returns>A vendor integration object.</returns>
        [Get("/company/{companyId}/vendorintegrations/{vendorIntegrationId}")]
        Task<RestResult<VendorIntegrationDto>> GetByIdAsync(ulong companyId, ulong vendorIntegrationId);

        /// <summary>
        /// Deletes a vendor Integration.
        /// </summary>
        /// <param name="companyId">The id of the company associated with the vendor integration</param>
        /// <param name="vendorIntegrationId">The id of the vendor integration to delete.</param>
        /// <returns>Success result.</returns>
        [Delete("/company/{companyId}/vendorintegrations/{vendorIntegrationId}")]
        Task<RestResult<bool>> DeleteAsync(ulong companyId, ulong vendorIntegrationId);

        /// <summary>
        /// Creates a Vendor Integration's api access key
        /// </summary>
        /// <param name="companyId">The id of the company associated with the vendor integration</param>
        /// <param name="vendorIntegrationId">The id of the vendor integration</param>
        /// <returns>The vendor integration api key.</returns>
        [Post("/company/{companyId}/vendorintegrations/{vendorIntegrationId}/apikey")]
        Task<RestResult<VendorIntegrationApiKeyDto>> GetVendorIntegrationApiKeyAsync(ulong companyId, ulong vendorIntegrationId);
    }
}
