/*
 * Extends IWidgetsClient with dairy-scoped widget calls: fetch widgets by id, page widget
 * templates by domain type, and load widget data by template id or by widget definition id.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IDairyWidgetsClient : IWidgetsClient
    {
        /// <summary>
        /// With CollectionFormat.Multi each id repeats as its own key, so ids 3 and 7 become
        /// widgetIds=3&amp;widgetIds=7. zoneId also travels as a query value. The result is a
        /// collection of object, so callers get untyped widget payloads.
        /// </summary>
        [Get("/dairies/{dairyId}/widgets")]
        Task<RestResult<CollectionDto<object>>> GetWidgetsAsync(ulong dairyId, [Query(CollectionFormat.Multi)] ulong[] widgetIds, ulong? zoneId);

        /// <summary>
        /// domainTypes repeats per value like widgetIds, and page and pageSize go as plain query
        /// values.
        /// </summary>
        [Get("/dairies/{dairyId}/widgettemplates")]
        Task<RestResult<QueryResultDto<WidgetDefinitionDto>>> GetWidgetDefinitionsAsync(ulong dairyId, [Query(CollectionFormat.Multi)] Dranovex.Models.Ops.DomainType[] domainTypes, int page, int pageSize);

        [Get("/dairies/{dairyId}/widgettemplates/{widgetTemplateId}/data")]
        Task<RestResult<WidgetDataDto>> GetDairyWidgetDataByTemplateIdAsync(ulong dairyId, ulong widgetTemplateId);

        [Get("/dairies/{dairyId}/widgets/{widgetDefinitionId}/data")]
        Task<RestResult<WidgetDataDto>> GetDairyWidgetDataAsync(ulong dairyId, ulong widgetDefinitionId);
    }
}
