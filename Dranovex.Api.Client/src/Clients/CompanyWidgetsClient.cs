/*
 * Handles company reporting widgets: fetching a widget's output, installing one from a template,
 * creating, updating, deleting and undeleting definitions, and reading definitions and widget
 * data. The class implements both ICompanyWidgetsClient and IWidgetsClient. Each method makes one
 * call through the injected IRestClient. Writes whose response body is not needed go through
 * ToBooleanRestResult.
 */
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Models.Extensions;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients
{
    public class CompanyWidgetsClient : ICompanyWidgetsClient, IWidgetsClient
    {
        private const string BaseUri = "companies";
        private readonly IRestClient _restClient;

        public CompanyWidgetsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<object>> GetWidgetAsync(ulong companyId, ulong widgetId, ulong? zoneId = null)
        {
            // The response stays typed as object, so callers must interpret the widget payload
            // themselves.
            var result = await _restClient.GetAsync<object>($"{BaseUri}/{companyId}/reports/widgets/{widgetId}");

            return result;
        }

        public async Task<RestResult<WidgetDefinitionDto>> InstallAsync(ulong companyId, ulong widgetTemplateId)
        {
            // Install uses the "widgets/install" route, while most other routes sit under
            // "reports/widgets". The template id alone drives the install, and no body is sent.
            var result = await _restClient.PostAsync<WidgetDefinitionDto>($"{BaseUri}/{companyId}/widgets/install/{widgetTemplateId}");

            return result;
        }

        public async Task<RestResult<WidgetDefinitionDto>> CreateWidgetDefinitionAsync(ulong companyId, WidgetDefinitionCreateDto widgetDefinitionCreateDto)
        {
            var result = await _restClient.PostAsync<WidgetDefinitionDto>($"{BaseUri}/{companyId}/reports/widgets", widgetDefinitionCreateDto);

            return result;
        }

        public async Task<RestResult<bool>> UpdateWidgetDefinitionAsync(ulong companyId, WidgetDefinitionUpdateDto widgetDefinitionUpdateDto)
        {
            // The route id comes from widgetDefinitionUpdateDto.Id, so the DTO must carry the id
            // of the definition to change.
            var result = await _restClient.PutAsync<string>($"{BaseUri}/{companyId}/reports/widgets/{widgetDefinitionUpdateDto.Id}", widgetDefinitionUpdateDto);

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> DeleteWidgetDefinitionAsync(ulong companyId, ulong widgetDefinitionId)
        {
            var result = await _restClient.DeleteAsync<string>($"{BaseUri}/{companyId}/reports/widgets/{widgetDefinitionId}");

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> UndeleteWidgetDefinitionAsync(ulong companyId, ulong widgetDefinitionId)
        {
            // Undelete is a bodiless POST to the same path that DeleteWidgetDefinitionAsync sends
            // DELETE to; only the HTTP verb tells them apart.
            var result = await _restClient.PostAsync<string>($"{BaseUri}/{companyId}/reports/widgets/{widgetDefinitionId}");

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<WidgetDefinitionDto>> GetWidgetDefinitionByIdAsync(ulong companyId, ulong widgetDefinitionId,
            bool includeDisabled)
        {
            // The bool interpolates as "True" or "False", for example "?includeDisabled=True".
            var result = await _restClient.GetAsync<WidgetDefinitionDto>($"{BaseUri}/{companyId}/widgetDefinitions/{widgetDefinitionId}?includeDisabled={includeDisabled}");

            return result;
        }

        public async Task<RestResult<QueryResultDto<WidgetDefinitionDto>>> GetCompanyWidgetDefinitionsAsync(ulong companyId,
            DomainType[] domainTypes, QueryDto queryDto, bool includeDairyWidgets = false)
        {
            var listOfDomains = domainTypes.ToQueryString("domainTypes");
            // Blank parts are dropped so no stray "&" appears, and includeDairyWidgets is never
            // blank, so the query string is never empty. Example: if AsQueryString returns
            // "page=2" and the domain list is blank, the result is
            // "page=2&includeDairyWidgets=False".
            var queryStringParams = new[]
                {queryDto.AsQueryString(), listOfDomains, $"includeDairyWidgets={includeDairyWidgets}"}.Where(p =>
                    !string.IsNullOrWhiteSpace(p));

            var queryString = string.Join("&", queryStringParams);

            var result = await _restClient.GetAsync<QueryResultDto<WidgetDefinitionDto>>($"{BaseUri}/{companyId}/reports/widgets/definitions?{queryString}");

            return result;
        }

        public async Task<RestResult<WidgetDataDto>> GetCompanyWidgetDataAsync(ulong companyId, ulong widgetDefinitionId)
        {
            // Widget data is read from the "content" sub-route of "widgets/{id}", not from under
            // "reports".
            var result = await _restClient.GetAsync<WidgetDataDto>($"{BaseUri}/{companyId}/widgets/{widgetDefinitionId}/content");

            return result;
        }
    }
}
