/*
 * Extends IWidgetsClient with two company-scoped calls: listing widget definitions filtered by an
 * array of domain types and a query, and reading one widget's data by definition id.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface ICompanyWidgetsClient : IWidgetsClient
    {
        /// <summary>
        /// includeDairyWidgets defaults to false, so callers that omit it do not ask for dairy
        /// widgets.
        /// </summary>
        Task<RestResult<QueryResultDto<WidgetDefinitionDto>>> GetCompanyWidgetDefinitionsAsync(ulong companyId, DomainType[] domainTypes, QueryDto queryDto, bool includeDairyWidgets = false);
        Task<RestResult<WidgetDataDto>> GetCompanyWidgetDataAsync(ulong companyId, ulong widgetDefinitionId);
    }
}
