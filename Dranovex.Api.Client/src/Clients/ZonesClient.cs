/*
 * Creates, reads, lists, updates, deletes and restores a dairy's zones through the injected rest
 * client. The list call combines the standard paging query with two flags. Update, delete and
 * undelete return only whether the call succeeded, via ToBooleanRestResult.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Client.RestClient;

namespace Dranovex.Api.Client.Clients
{
    public class ZonesClient : IZonesClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        public ZonesClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<ZoneDto>> CreateZoneAsync(ulong dairyId, ZoneCreateDto zone)
        {
            return await _restClient.PostAsync<ZoneDto>($"{BaseUri}/{dairyId}/zones", zone);
        }

        public async Task<RestResult<ZoneDto>> GetZoneAsync(ulong dairyId, ulong zoneId)
        {
            return await _restClient.GetAsync<ZoneDto>($"{BaseUri}/{dairyId}/zones/{zoneId}");
        }

        public async Task<RestResult<QueryResultDto<ZoneDto>>> GetZonesAsync(ulong dairyId, int page, int pageSize, bool includePens = false,
            bool calculateStatistics = false)
        {
            // The parts are joined with "&". For example, page 2 and size 50 with default flags
            // give the paging query followed by &includePens=False&calculateStatistics=False,
            // since booleans are formatted as True or False.
            var queryDto = new QueryDto {Page = page, PageSize = pageSize};
            var queryString = queryDto.AsQueryString();
            var sb = new List<string> {queryString};
            sb.Add($"{nameof(includePens)}={includePens}");
            sb.Add($"{nameof(calculateStatistics)}={calculateStatistics}");
            return await _restClient.GetAsync<QueryResultDto<ZoneDto>>(
                $"{BaseUri}/{dairyId}/zones?{string.Join("&", sb)}");
        }

        public async Task<RestResult<bool>> UpdateZoneAsync(ZoneUpdateDto zone)
        {
            // The route takes both ids from the dto, DairyId and Id. The returned zone body is
            // then reduced to a boolean.
            return (await _restClient.PutAsync<ZoneDto>($"{BaseUri}/{zone.DairyId}/zones/{zone.Id}", zone))
                .ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> DeleteZoneAsync(ulong dairyId, ulong zoneId)
        {
            return (await _restClient.DeleteAsync<string>($"{BaseUri}/{dairyId}/zones/{zoneId}"))
                .ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> UndeleteZoneAsync(ulong dairyId, ulong zoneId)
        {
            // Posts with no body to the undelete route, and returns only whether the call
            // succeeded.
            return (await _restClient.PostAsync<string>($"{BaseUri}/{dairyId}/zones/{zoneId}/undelete", null))
                .ToBooleanRestResult();
        }
    }
}
