/*
 * Refit contract for widgets on an entity: fetching a widget's data, installing a template, and
 * creating, updating, deleting, restoring and reading widget definitions.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models;

// ReSharper disable RouteTemplates.MethodMissingRouteParameters

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IWidgetsClient
    {
        /// <summary>
        /// The result is an untyped object, and zoneId is an optional query value.
        /// </summary>
        [Get("/entities/{entityId}/widgets/{widgetId}")]
        Task<RestResult<object>> GetWidgetAsync(ulong entityId, ulong widgetId, ulong? zoneId = null);

        /// <summary>
        /// widgetTemplateId goes in the query string, so this POST has no request body.
        /// </summary>
        [Post("/entities/{entityId}/widgets")]
        Task<RestResult<WidgetDefinitionDto>> InstallAsync(ulong entityId, ulong widgetTemplateId);

        /// <summary>
        /// The widgetdefinitions routes leave out entityId, so Refit sends it as a query value
        /// alongside the body.
        /// </summary>
        [Post("/widgetdefinitions")]
        Task<RestResult<WidgetDefinitionDto>> CreateWidgetDefinitionAsync(ulong entityId,
            [Body] WidgetDefinitionCreateDto widgetDefinitionCreateDto);

        [Put("/widgetdefinitions")]
        Task<RestResult<bool>> UpdateWidgetDefinitionAsync(ulong entityId,
            [Body] WidgetDefinitionUpdateDto widgetDefinitionUpdateDto);

        [Delete("/widgetdefinitions/{widgetDefinitionId}")]
        Task<RestResult<bool>> DeleteWidgetDefinitionAsync(ulong entityId, ulong widgetDefinitionId);

        [Put("/widgetdefinitions/{widgetDefinitionId}/undelete")]
        Task<RestResult<bool>> UndeleteWidgetDefinitionAsync(ulong entityId, ulong widgetDefinitionId);

        /// <summary>
        /// includeDisabled has no default, so every caller has to supply it.
        /// </summary>
        [Get("/widgetdefinitions/{widgetDefinitionId}")]
        Task<RestResult<WidgetDefinitionDto>> GetWidgetDefinitionByIdAsync(ulong entityId, ulong widgetDefinitionId,
            bool includeDisabled);
    }
}
