/*
 * Reads and records parlor data for a dairy: an overview, parlor statuses, and pen milkings that
 * can be added, updated or listed by dairy, pen or zone. The class keeps no fields of its own; it
 * hands the rest client and 'parlor' to BaseOverviewClient and builds every path from the
 * inherited _baseUri and _restClient. The three listing methods share one
 * PenMilkingSummaryQueryDto type, turned into query text with AsQueryString. They differ only in
 * the path segment between the dairy id and 'milkings'.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Parlor;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients
{
    public class ParlorClient : BaseOverviewClient, IParlorClient
    {
        /// <summary>
        /// The string passed here is the only difference between this client's base setup and
        /// ParlorReportsClient's, which passes 'dairies'.
        /// </summary>
        public ParlorClient(IRestClient restClient) : base(restClient, "parlor")
        {
        }

        public async Task<RestResult<DashboardOverviewDto>> GetParlorOverviewAsync(ulong dairyId)
        {
            var uri = $"{_baseUri}/{dairyId}/overview";
            var overviewDtoResult = await _restClient.GetAsync<DashboardOverviewDto>(uri);
            return overviewDtoResult;
        }

        public async Task<RestResult<CollectionDto<ParlorDto>>> GetParlorStatusesAsync(ulong dairyId)
        {
            var uri = $"{_baseUri}/{dairyId}/statuses";
            var parlorStatusesResult = await _restClient.GetAsync<CollectionDto<ParlorDto>>(uri);
            return parlorStatusesResult;
        }

        /// <summary>
        /// New milkings are POSTed to the singular 'milking' path and updates are PUT to
        /// milking/{milkingId}, while the listings below read the plural 'milkings'.
        /// </summary>
        public async Task<RestResult<PenMilkingDto>> AddPenMilkingAsync(ulong dairyId, PenMilkingEntryDto penMilkingEntryDto)
        {
            var uri = $"{_baseUri}/{dairyId}/milking";
            var milkingResult = await _restClient.PostAsync<PenMilkingDto>(uri, penMilkingEntryDto);
            return milkingResult;
        }

        public async Task<RestResult<PenMilkingDto>> UpdatePenMilkingAsync(ulong dairyId, ulong milkingId, PenMilkingEntryDto penMilkingEntryDto)
        {
            var uri = $"{_baseUri}/{dairyId}/milking/{milkingId}";
            var milkingResult = await _restClient.PutAsync<PenMilkingDto>(uri, penMilkingEntryDto);
            return milkingResult;
        }

        /// <summary>
        /// Nothing here checks queryDto for null. Its AsQueryString text follows the '?' unchanged
        /// and carries all filtering and paging.
        /// </summary>
        public async Task<RestResult<QueryResultDto<PenMilkingSummaryDto>>> GetPenMilkingsByDairyAsync(ulong dairyId, PenMilkingSummaryQueryDto queryDto)
        {
            var query = queryDto.AsQueryString();
            
            var uri = $"{_baseUri}/{dairyId}/milkings?{query}";
            var penMilkingsResult = await _restClient.GetAsync<QueryResultDto<PenMilkingSummaryDto>>(uri);
            return penMilkingsResult;
        }

        public async Task<RestResult<QueryResultDto<PenMilkingSummaryDto>>> GetPenMilkingsByPenAsync(ulong dairyId, ulong penId, PenMilkingSummaryQueryDto queryDto)
        {
            var query = queryDto.AsQueryString();
            
            var uri = $"{_baseUri}/{dairyId}/pens/{penId}/milkings?{query}";
            var penMilkingsResult = await _restClient.GetAsync<QueryResultDto<PenMilkingSummaryDto>>(uri);
            return penMilkingsResult;
        }

        public async Task<RestResult<QueryResultDto<PenMilkingSummaryDto>>> GetPenMilkingsByZoneAsync(ulong dairyId, ulong zoneId,
            PenMilkingSummaryQueryDto queryDto)
        {
            var query = queryDto.AsQueryString();
            
            var uri = $"{_baseUri}/{dairyId}/zones/{zoneId}/milkings?{query}";
            var penMilkingsResult = await _restClient.GetAsync<QueryResultDto<PenMilkingSummaryDto>>(uri);
            return penMilkingsResult;
        }
    }
}
