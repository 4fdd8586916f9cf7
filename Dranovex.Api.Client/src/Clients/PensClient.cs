/*
 * Manages a dairy's pens through the injected IRestClient: create, list, fetch, update and delete
 * pens, list the animals in a pen, and ask for the next pen number. Every path starts at
 * dairies/{dairyId}, and list calls that take a query object append its AsQueryString text after
 * '?'. Results are returned as the client gives them, except in DeleteAsync, which reads a string
 * response and converts it to a RestResult<bool>.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients
{
    public class PensClient : IPensClient
    {
        private const string BaseUri = "dairies";

        private readonly IRestClient _restClient;

        public PensClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<PenDto>> CreateAsync(ulong dairyId, PenCreateDto pen)
        {
            var newPen = await _restClient.PostAsync<PenDto>($"{BaseUri}/{dairyId}/pens", pen);
            return newPen;
        }

        /// <summary>
        /// There are two GetAsync overloads. This one filters with a QueryDto under
        /// dairies/{id}/pens; the one taking a zoneId reads dairies/{id}/zones/{zoneId}/pens with
        /// no query.
        /// </summary>
        public async Task<RestResult<CollectionDto<PenDto>>> GetAsync(ulong dairyId, QueryDto queryDto)
        {
            var result = await _restClient.GetAsync<CollectionDto<PenDto>>($"{BaseUri}/{dairyId}/pens?{queryDto.AsQueryString()}");
            return result;
        }
        
        public async Task<RestResult<QueryResultDto<AggregatedPenDto>>> GetAggregatedPensAsync(ulong dairyId, AggregatePensQueryDto queryDto)
        {
            var result = await _restClient.GetAsync<QueryResultDto<AggregatedPenDto>>($"{BaseUri}/{dairyId}/pens/detailed?{queryDto.AsQueryString()}");
            return result;
        }

        /// <summary>
        /// A single pen at pens/{penId} comes back as an AggregatedPenDto, the same shape as the
        /// pens/detailed list, not as a plain PenDto.
        /// </summary>
        public async Task<RestResult<AggregatedPenDto>> GetAggregatedPenAsync(ulong dairyId, ulong penId)
        {
            var result = await _restClient.GetAsync<AggregatedPenDto>($"{BaseUri}/{dairyId}/pens/{penId}");
            return result;
        }

        public async Task<RestResult<CollectionDto<PenDto>>> GetAsync(ulong dairyId, ulong zoneId)
        {
            var result = await _restClient.GetAsync<CollectionDto<PenDto>>($"{BaseUri}/{dairyId}/zones/{zoneId}/pens");
            return result;
        }

        /// <summary>
        /// Update is a PUT to the same path GetAggregatedPenAsync reads, and DeleteAsync sends
        /// DELETE to it.
        /// </summary>
        public async Task<RestResult<PenDto>> UpdatePenAsync(ulong dairyId, ulong penId, PenUpdateDto pen)
        {
            var result = await _restClient.PutAsync<PenDto>($"{BaseUri}/{dairyId}/pens/{penId}", pen);
            return result;
        }

        public async Task<RestResult<bool>> DeleteAsync(ulong dairyId, ulong penId)
        {
            var result = await _restClient.DeleteAsync<string>($"{BaseUri}/{dairyId}/pens/{penId}");

            return result.ToBooleanRestResult();
        }
        
        /// <summary>
        /// Animals are paged with a PaginationQueryDto, e.g. dairies/7/pens/12/animals? followed by
        /// the paging query.
        /// </summary>
        public async Task<RestResult<QueryResultDto<PenAnimalDto>>> GetAnimalsAsync(ulong dairyId, ulong penId, PaginationQueryDto queryDto)
        {
            var result = await _restClient.GetAsync<QueryResultDto<PenAnimalDto>>($"{BaseUri}/{dairyId}/pens/{penId}/animals?{queryDto.AsQueryString()}");
            return result;
        }

        public async Task<RestResult<PenNumberDto>> GetNextPenNumberAsync(ulong dairyId)
        {
            var result = await _restClient.GetAsync<PenNumberDto>($"{BaseUri}/{dairyId}/pens/nextNumber");

            return result;
        }
    }
}
