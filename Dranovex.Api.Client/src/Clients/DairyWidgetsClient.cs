namespace Dranovex.Api.Client.Clients
{
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;
    using Interfaces;
    using RestClient;
    using Result;
    using Shared.Models;
    using Shared.Models.Ops;
    using Shared.Models.Reporting;
    using Dranovex.Models.Extensions;

    /// <summary>
    /// Implements both widget interfaces with one set of methods. Report widgets live under
    /// reports/widgets, while template installs and data reads live under widgets.
    /// </summary>
    public class DairyWidgetsClient : IDairyWidgetsClient, IWidgetsClient
    {
        /// <summary>
        /// The base API URI.
        /// </summary>
        private const string BaseUri = "dairies";

        private readonly IRestClient _restClient;

        public DairyWidgetsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// Gets the widget asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="widgetId">The widget identifier.</param>
        /// <param name="zoneId">The zone identifier.</param>
        /// <returns></returns>
        public async Task<RestResult<object>> GetWidgetAsync(ulong dairyId, ulong widgetId, ulong? zoneId = null)
        {
            // With no zone, the URI ends in a bare "?" with an empty query.
            var zoneString = zoneId.HasValue ? $"zoneId={zoneId}" : string.Empty;
            return await _restClient.GetAsync<object>($"{BaseUri}/{dairyId}/reports/widgets/{widgetId}?{zoneString}");
        }

        /// <summary>
        /// Gets the widgets asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="widgetIds">The widget identifiers.</param>
        /// <param name="zoneId">The zone identifier.</param>
        /// <returns></returns>
        public async Task<RestResult<CollectionDto<object>>> GetWidgetsAsync(ulong dairyId, ulong[] widgetIds, ulong? zoneId)
        {
            // An empty id array returns without a network call. A null array throws
            // ArgumentNullException from Any().
            if (!widgetIds.Any())
            {
                // This builds an OK result holding an empty collection, so callers handle "no
                // widgets asked for" exactly like an empty server reply.
                return new RestResult<CollectionDto<object>>(HttpStatusCode.OK, new CollectionDto<object>(), null, null);
            }

            var widgetIdList = widgetIds.ToSingleParameterQueryString("idList");

            var zoneString = zoneId.HasValue ? $"zoneId={zoneId}" : string.Empty;
            // Empty parts are dropped so the join adds no stray '&'. For example, ids without a
            // zone give only the idList part, and with zone 7 the query also gets "zoneId=7".
            var parameterList = new[] { widgetIdList, zoneString }.Where(p => !string.IsNullOrWhiteSpace(p));

            var queryParameterString = string.Join("&", parameterList);
            return await _restClient.GetAsync<CollectionDto<object>>($"{BaseUri}/{dairyId}/reports/widgets?{queryParameterString}");
        }

        /// <summary>
        /// Installs asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="widgetTemplateId">The widget template identifier.</param>
        /// <returns></returns>
        public async Task<RestResult<WidgetDefinitionDto>> InstallAsync(ulong dairyId, ulong widgetTemplateId)
        {
            return await _restClient.PostAsync<WidgetDefinitionDto>(
                $"{BaseUri}/{dairyId}/widgets/install/{widgetTemplateId}");
        }

        /// <summary>
        /// Creates the widget definition asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="dairyWidgetDefinitionCreateDto">The dairy widget definition create dto.</param>
        /// <returns></returns>
        public async Task<RestResult<WidgetDefinitionDto>> CreateWidgetDefinitionAsync(ulong dairyId,
            WidgetDefinitionCreateDto dairyWidgetDefinitionCreateDto)
        {
            return await _restClient.PostAsync<WidgetDefinitionDto>($"{BaseUri}/{dairyId}/reports/widgets",
                dairyWidgetDefinitionCreateDto);
        }

        /// <summary>
        /// Updates the widget definition asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="dairyWidgetDefinitionUpdateDto">The dairy widget definition update dto.</param>
        /// <returns></returns>
        public async Task<RestResult<bool>> UpdateWidgetDefinitionAsync(ulong dairyId, WidgetDefinitionUpdateDto dairyWidgetDefinitionUpdateDto)
        {
            // The target widget id comes from the DTO itself, so the DTO's Id must be set.
            return (await _restClient.PutAsync<string>($"{BaseUri}/{dairyId}/reports/widgets/{dairyWidgetDefinitionUpdateDto.Id}",
                dairyWidgetDefinitionUpdateDto)).ToBooleanRestResult();
        }

        /// <summary>
        /// Deletes the widget definition asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="widgetDefinitionId">The widget definition identifier.</param>
        /// <returns></returns>
        public async Task<RestResult<bool>> DeleteWidgetDefinitionAsync(ulong dairyId, ulong widgetDefinitionId)
        {
            return (await _restClient.DeleteAsync<string>($"{BaseUri}/{dairyId}/reports/widgets/{widgetDefinitionId}")).ToBooleanRestResult();
        }

        /// <summary>
        /// Undeletes the widget definition asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="widgetDefinitionId">The widget definition identifier.</param>
        /// <returns></returns>
        public async Task<RestResult<bool>> UndeleteWidgetDefinitionAsync(ulong dairyId, ulong widgetDefinitionId)
        {
            // Undelete is a body-less POST to the same path that DeleteWidgetDefinitionAsync sends
            // DELETE to. The verb alone decides which one happens.
            return (await _restClient.PostAsync<string>($"{BaseUri}/{dairyId}/reports/widgets/{widgetDefinitionId}", null)).ToBooleanRestResult();
        }

        /// <summary>
        /// Gets the widget definitions asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="domainTypes">The domain types.</param>
        /// <param name="page">The page.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns></returns>
        public async Task<RestResult<QueryResultDto<WidgetDefinitionDto>>> GetWidgetDefinitionsAsync(
            ulong dairyId, Dranovex.Models.Ops.DomainType[] domainTypes, int page, int pageSize)
        {
            // page and pageSize are passed through unchecked, so the server decides how to treat
            // zero or negative values.
            var queryDto = new QueryDto { Page = page, PageSize = pageSize };
            var domainTypesString = domainTypes.ToQueryString("domainTypes");

            // An empty domainTypes string is filtered out so it leaves no dangling '&'.
            var parameterList = new[] { queryDto.AsQueryString(), domainTypesString }.Where(p => !string.IsNullOrWhiteSpace(p));
            var queryParameterString = string.Join("&", parameterList);
            return await _restClient.GetAsync<QueryResultDto<WidgetDefinitionDto>>(
                $"{BaseUri}/{dairyId}/reports/widgets/definitions?{queryParameterString}");
        }

        /// <summary>
        /// Gets the widget definition by identifier asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="widgetDefinitionId">The widget definition identifier.</param>
        /// <param name="includeDisabled">if set to <c>true</c> [include disabled].</param>
        /// <returns></returns>
        public async Task<RestResult<WidgetDefinitionDto>> GetWidgetDefinitionByIdAsync(ulong dairyId,
            ulong widgetDefinitionId, bool includeDisabled)
        {
            // Interpolating a bool writes "True" or "False" into the query.
            return await _restClient.GetAsync<WidgetDefinitionDto>(
                $"{BaseUri}/{dairyId}/widgetDefinitions/{widgetDefinitionId}?includeDisabled={includeDisabled}");
        }

        /// <summary>
        /// Retrieves the widget data asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="widgetTemplateId">The widget template identifier.</param>
        /// <returns></returns>
        public async Task<RestResult<WidgetDataDto>> GetDairyWidgetDataByTemplateIdAsync(ulong dairyId, ulong widgetTemplateId)
        {
            // This is keyed by template id and ends in "data".
            return await _restClient.GetAsync<WidgetDataDto>(
                $"{BaseUri}/{dairyId}/widgets/{widgetTemplateId}/data");
        }

        /// <summary>
        /// Retrieves the widget data asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="widgetDefinitionId">The widget definition identifier.</param>
        /// <returns></returns>
        public async Task<RestResult<WidgetDataDto>> GetDairyWidgetDataAsync(ulong dairyId, ulong widgetDefinitionId)
        {
            // This is keyed by definition id and ends in "content", unlike the template-based
            // call, which ends in "data".
            return await _restClient.GetAsync<WidgetDataDto>(
                $"{BaseUri}/{dairyId}/widgets/{widgetDefinitionId}/content");
        }
    }
}
