/*
 * Wraps the outgoing integration endpoints for dairies and companies. Dairy-scoped calls build
 * routes under "dairies/{dairyId}/outgoingIntegrations". The company listing uses
 * "companies/{companyId}/dairyOutgoingIntegrations" plus a query string. Each call sends one
 * request through the injected rest client. Create and enable/disable return DTOs from the server,
 * while the update and widget-settings writes are reduced to RestResult<bool>.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients
{
    public class DairyOutgoingIntegrationsClient : IDairyOutgoingIntegrationsClient
    {
        private const string BaseCompanyUri = "companies";
        private const string BaseDairyUri = "dairies";
        private const string BaseOutgoingIntegrationUri = "outgoingIntegrations";
        /// <summary>
        /// Used only by the company listing route.
        /// </summary>
        private const string BaseDairyOutgoingIntegrationUri = "dairyOutgoingIntegrations";

        protected readonly IRestClient _restClient;

        public DairyOutgoingIntegrationsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<DairyOutgoingIntegrationCreateResultDto>> CreateDairyOutgoingIntegrationAsync(ulong dairyId,
            DairyOutgoingIntegrationUpsertDto dairyOutgoingIntegrationUpsertDto)
        {
            return await _restClient.PostAsync<DairyOutgoingIntegrationCreateResultDto>($"{BaseDairyUri}/{dairyId}/{BaseOutgoingIntegrationUri}",
                dairyOutgoingIntegrationUpsertDto);
        }

        /// <summary>
        /// Lists integrations by company, not by dairy. The query parameters come from
        /// queryDto.AsQueryString() and are appended after "?".
        /// </summary>
        public async Task<RestResult<QueryResultDto<DairyOutgoingIntegrationSummaryDto>>> GetDairyOutgoingIntegrationsByCompanyAsync(ulong companyId,
            QueryDto queryDto)
        {
            var queryString = queryDto.AsQueryString();

            return await _restClient.GetAsync<QueryResultDto<DairyOutgoingIntegrationSummaryDto>>(
                $"{BaseCompanyUri}/{companyId}/{BaseDairyOutgoingIntegrationUri}?{queryString}");
        }

        /// <summary>
        /// Uses PATCH with just the enabled status rather than a full PUT, and returns the
        /// integration DTO from the response.
        /// </summary>
        public async Task<RestResult<DairyOutgoingIntegrationDto>> SetEnabledStatusAsync(
            ulong dairyId, ulong outgoingIntegrationId, EnabledStatusDto enabledStatusDto)
        {
            return await _restClient.PatchAsync<DairyOutgoingIntegrationDto>(
                $"{BaseDairyUri}/{dairyId}/{BaseOutgoingIntegrationUri}/{outgoingIntegrationId}",
                   enabledStatusDto);
        }

        /// <summary>
        /// The route has only the dairy id and no integration id; the whole upsert DTO is the body.
        /// The literal "outgoingIntegrations" has the same value as BaseOutgoingIntegrationUri.
        /// </summary>
        public async Task<RestResult<bool>> UpdateDairyOutgoingIntegrationAsync(ulong dairyId,
            DairyOutgoingIntegrationUpsertDto dairyOutgoingIntegrationUpsertDto)
        {
            return (await _restClient.PutAsync<bool>($"{BaseDairyUri}/{dairyId}/outgoingIntegrations",
                dairyOutgoingIntegrationUpsertDto)).ToBooleanRestResult();
        }
        
        /// <summary>
        /// Targets one widget of one integration. For example, dairy 5, integration 9 and widget
        /// "w1" give "dairies/5/outgoingIntegrations/9/widgets/w1". widgetId is inserted as it is,
        /// without URL encoding.
        /// </summary>
        public async Task<RestResult<bool>> SetDairyOutgoingIntegrationWidgetSettingsAsync(ulong dairyId, ulong outgoingIntegrationId,
            string widgetId, WidgetsSettingDto widgetSettingDto)
        {
            return (await _restClient.PutAsync<bool>($"{BaseDairyUri}/{dairyId}/outgoingIntegrations/{outgoingIntegrationId}/widgets/{widgetId}",
                widgetSettingDto)).ToBooleanRestResult();
        }

        public async Task<RestResult<CollectionDto<OutgoingIntegrationType>>> GetDairyOutgoingIntegrationTypesAsync(ulong dairyId)
        {
            return await _restClient.GetAsync<CollectionDto<OutgoingIntegrationType>>($"{BaseDairyUri}/{dairyId}/outgoingIntegrations/types");
        }

        /// <summary>
        /// The enum value is interpolated by its ToString as the last route segment, in the place
        /// where the types call has the literal "types".
        /// </summary>
        public async Task<RestResult<CollectionDto<OutgoingIntegrationSummaryDto>>> GetConnectedOutgoingIntegrationsByTypeAsync(ulong dairyId,
            OutgoingIntegrationType outgoingIntegrationType)
        {
            return await _restClient.GetAsync<CollectionDto<OutgoingIntegrationSummaryDto>>($"{BaseDairyUri}/{dairyId}/outgoingIntegrations/{outgoingIntegrationType}");
        }
    }
}
