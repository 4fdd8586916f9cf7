/*
 * Declares the asynchronous operations on a dairy's outgoing integrations: creating and updating
 * them, setting widget settings and enabled status, listing them by company, and listing the
 * available types and the connected integrations of one type. Create and update share the Upsert
 * DTO type. Most calls are keyed by dairy id, while the listing is keyed by company id. Every call
 * returns a Task wrapping a RestResult.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IDairyOutgoingIntegrationsClient
    {
        /// <summary>
        /// Create returns a DairyOutgoingIntegrationCreateResultDto. Update, below, returns only a
        /// bool.
        /// </summary>
        Task<RestResult<DairyOutgoingIntegrationCreateResultDto>> CreateDairyOutgoingIntegrationAsync(ulong dairyId, DairyOutgoingIntegrationUpsertDto dairyOutgoingIntegrationUpsertDto);

        /// <summary>
        /// Keyed by company id, not dairy id, and paged through a QueryDto.
        /// </summary>
        Task<RestResult<QueryResultDto<DairyOutgoingIntegrationSummaryDto>>> GetDairyOutgoingIntegrationsByCompanyAsync(ulong companyId, QueryDto queryDto);

        Task<RestResult<bool>> UpdateDairyOutgoingIntegrationAsync(ulong dairyId, DairyOutgoingIntegrationUpsertDto dairyOutgoingIntegrationDto);

        /// <summary>
        /// The widget is named by a string id, while the integration and dairy use ulong ids.
        /// </summary>
        Task<RestResult<bool>> SetDairyOutgoingIntegrationWidgetSettingsAsync(ulong dairyId, ulong outgoingIntegrationId, string widgetId, WidgetsSettingDto widgetSettingDto);

        /// <summary>
        /// Returns the full integration DTO after the status change, not a bool.
        /// </summary>
        Task<RestResult<DairyOutgoingIntegrationDto>> SetEnabledStatusAsync(ulong dairyId, ulong outgoingIntegrationId, EnabledStatusDto enabledStatusDto);

        Task<RestResult<CollectionDto<OutgoingIntegrationType>>> GetDairyOutgoingIntegrationTypesAsync(ulong dairyId);

        /// <summary>
        /// The type argument is an OutgoingIntegrationType, such as one of the values
        /// GetDairyOutgoingIntegrationTypesAsync returns.
        /// </summary>
        Task<RestResult<CollectionDto<OutgoingIntegrationSummaryDto>>> GetConnectedOutgoingIntegrationsByTypeAsync(ulong dairyId, OutgoingIntegrationType outgoingIntegrationType);
    }
}
