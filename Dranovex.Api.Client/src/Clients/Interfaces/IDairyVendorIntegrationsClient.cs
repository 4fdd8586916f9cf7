/*
 * Refit contract for vendor integrations, seen from a dairy and from the vendor side. It installs,
 * lists, reads and uninstalls an integration on a dairy, generates an installation token, installs
 * by token, and lists connected dairies. Dairy-scoped routes take dairyId from the parameter,
 * while the connected-dairies routes are keyed only by the integration, or by nothing.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Auth;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IDairyVendorIntegrationsClient
    {
        [Get("/dairies/{dairyId}/vendorintegrations")]
        Task<RestResult<QueryResultDto<DairyVendorIntegrationDto>>> GetInstalledVendorIntegrationsAsync(ulong dairyId, [Query(CollectionFormat.Multi)] QueryDto queryDto);

        [Post("/dairies/{dairyId}/vendorintegrations")]
        Task<RestResult<DairyVendorIntegrationDto>> InstallVendorIntegrationAsync(ulong dairyId, [Body] DairyVendorIntegrationUpsertDto dairyVendorIntegrationUpsertDto);

        /// <summary>
        /// This route has no placeholders and the method has no parameters, so the request carries
        /// no dairy id, integration id or body.
        /// </summary>
        [Post("/dairies/installwithtoken")]
        Task<RestResult<DairyVendorIntegrationDto>> InstallVendorIntegrationViaTokenAsync();

        [Delete("/dairies/{dairyId}/vendorintegrations/{vendorIntegrationId}")]
        Task<RestResult<bool>> UninstallVendorIntegrationAsync(ulong dairyId, ulong vendorIntegrationId);
        
        /// <summary>
        /// The blank line does not detach the attribute; it still applies to the method below,
        /// which fetches the token with GET.
        /// </summary>
        [Get("/dairies/{dairyId}/vendorintegrations/{vendorIntegrationId}/installationtoken")]

        Task<RestResult<TokenDto>> GenerateVendorIntegrationInstallationTokenAsync(ulong dairyId, ulong vendorIntegrationId);

        /// <summary>
        /// Two overloads share this name. The parameterless one returns a plain collection; the
        /// other is keyed by vendorIntegrationId and returns a paged QueryResultDto filtered by
        /// queryDto.
        /// </summary>
        [Get("/vendorintegrations/connected")]
        Task<RestResult<CollectionDto<VendorIntegrationConnectedDairyDto>>> GetConnectedDairiesAsync();

        [Get("/vendorintegrations/{vendorIntegrationId}/connected")]
        Task<RestResult<QueryResultDto<VendorIntegrationConnectedDairyDto>>> GetConnectedDairiesAsync(ulong vendorIntegrationId, [Query(CollectionFormat.Multi)] QueryDto queryDto);

        [Get("/dairies/{dairyId}/vendorintegrations/{vendorIntegrationId}")]
        Task<RestResult<DairyVendorIntegrationDto>> GetDairyVendorIntegrationAsync(ulong dairyId, ulong vendorIntegrationId);
    }
}
