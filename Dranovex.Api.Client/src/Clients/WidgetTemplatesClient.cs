/*
 * Reads widget templates at dairy or company level from the "widgets" API route. Each level has
 * two overloads. The "all" route returns a full collection, and the paged route takes pageSize and
 * page and returns a PaginatedResult. Both filter by an optional domain type and an includeDeleted
 * flag, which are written straight into the query string. The injected IRestClient is the only
 * shared state.
 */
using System.Threading.Tasks;

using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients
{
    public class WidgetTemplatesClient : IWidgetTemplatesClient
    {
        private const string BaseUrl = "widgets";
        private readonly IRestClient _restClient;

        /// <summary>
        /// All four reads send through this one client.
        /// </summary>
        public WidgetTemplatesClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<CollectionDto<WidgetTemplateDto>>> GetDairyWidgetTemplatesAsync(DomainType? domainType = null,
            bool includeDeleted = false)
        {
            // A null domainType interpolates as empty text, so the defaults give
            // "widgets/dairy/all?domainType=&includeDeleted=False".
            var endpoint = $"{BaseUrl}/dairy/all?domainType={domainType}&includeDeleted={includeDeleted}";
            return await _restClient.GetAsync<CollectionDto<WidgetTemplateDto>>(endpoint);
        }

        /// <summary>
        /// Callers who pass no arguments reach the "all" overload, since this one needs both ints.
        /// </summary>
        public async Task<RestResult<PaginatedResult<WidgetTemplateDto>>> GetDairyWidgetTemplatesAsync(int pageSize, int page, DomainType? domainType = null,
            bool includeDeleted = false)
        {
            // For pageSize 20, page 1 and the defaults, the request is
            // "widgets/dairy?pageSize=20&page=1&domainType=&includeDeleted=False".
            var endpoint = $"{BaseUrl}/dairy?pageSize={pageSize}&page={page}&domainType={domainType}&includeDeleted={includeDeleted}";
            return await _restClient.GetAsync<PaginatedResult<WidgetTemplateDto>>(endpoint);
        }

        public async Task<RestResult<CollectionDto<WidgetTemplateDto>>> GetCompanyWidgetTemplatesAsync(DomainType? domainType = null,
            bool includeDeleted = false)
        {
            // Same as the dairy "all" route with "company" in place of "dairy".
            var endpoint = $"{BaseUrl}/company/all?domainType={domainType}&includeDeleted={includeDeleted}";
            return await _restClient.GetAsync<CollectionDto<WidgetTemplateDto>>(endpoint);
        }

        public async Task<RestResult<PaginatedResult<WidgetTemplateDto>>> GetCompanyWidgetTemplatesAsync(int pageSize, int page, DomainType? domainType = null,
            bool includeDeleted = false)
        {
            // Company counterpart of the paged dairy call, with the same four query parameters in
            // the same order.
            var endpoint = $"{BaseUrl}/company?pageSize={pageSize}&page={page}&domainType={domainType}&includeDeleted={includeDeleted}";
            return await _restClient.GetAsync<PaginatedResult<WidgetTemplateDto>>(endpoint);
        }
    }
}
