/*
 * Reads last-day parlor statistics for a dairy (per-stall milkings by shift, rotary parlor
 * summaries, meter performance and pen milking shifts) and posts rotary milking summaries for
 * ingestion. It passes 'dairies' to BaseOverviewClient. Apart from the ingest call, every path is
 * built from the inherited _baseUri and _restClient. Each method makes one request and returns its
 * RestResult unchanged.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Parlor;

namespace Dranovex.Api.Client.Clients
{
    public class ParlorReportsClient : BaseOverviewClient, IParlorReportsClient
    {
        public ParlorReportsClient(IRestClient restClient) : base(restClient, "dairies")
        {
        }

        /// <summary>
        /// shiftNumber goes straight into the path with no range check here; e.g. parlor 3 and
        /// shift 2 give .../parlors/3/shiftNumbers/2/stall/milking/stats.
        /// </summary>
        public async Task<RestResult<CollectionDto<DairyCowStallMilkingDto>>> GetLastDayDairyCowStallMilkingsByParlorShiftAsync(ulong dairyId, ulong parlorId, int shiftNumber)
        {
            var uri = $"{_baseUri}/{dairyId}/parlors/{parlorId}/shiftNumbers/{shiftNumber}/stall/milking/stats";
            var parlorStatsResult = await _restClient.GetAsync<CollectionDto<DairyCowStallMilkingDto>>(uri);
            return parlorStatsResult;
        }

        public async Task<RestResult<RotaryParlorMilkingSummaryDto>> IngestRotaryParlorMilkingSummaryAsync(
            ulong dairyId, RotaryParlorMilkingSummaryUpsertDto rotaryParlorMilkingSummaryUpsertDto)
        {
            // The path is spelled out from a leading '/api/dairies' instead of _baseUri, so it
            // does not follow the segment passed to the constructor.
            var uri = $"/api/dairies/{dairyId}/parlors/rotary/milking/summary";
            var rotaryMilkingSummaryResult =
                await _restClient.PostAsync<RotaryParlorMilkingSummaryDto>(uri, rotaryParlorMilkingSummaryUpsertDto);
            return rotaryMilkingSummaryResult;
		}

        public async Task<RestResult<CollectionDto<RotaryParlorMilkingSummaryDto>>> GetLastDayRotaryParlorMilkingSummariesAsync(
            ulong dairyId, ulong parlorId)
        {
            var uri = $"{_baseUri}/{dairyId}/parlors/{parlorId}/rotary/milking/summary";
            var parlorStatsResult =
                await _restClient.GetAsync<CollectionDto<RotaryParlorMilkingSummaryDto>>(uri);
            return parlorStatsResult;
        }

        /// <summary>
        /// Both zone-scoped reports put the zone before the parlor, e.g. .../zones/5/parlors/3/...,
        /// unlike the parlor-only paths above.
        /// </summary>
        public async Task<RestResult<CollectionDto<MeterPerformanceSummaryDto>>> GetLastDayMeterPerformanceSummariesAsync(ulong dairyId, ulong zoneId, ulong parlorId)
        {
            var uri = $"{_baseUri}/{dairyId}/zones/{zoneId}/parlors/{parlorId}/meterPerformance/summary";
            var parlorStatsResult = await _restClient.GetAsync<CollectionDto<MeterPerformanceSummaryDto>>(uri);
            return parlorStatsResult;
        }

        public async Task<RestResult<CollectionDto<PenMilkingShiftSummaryDto>>> GetLastDayPenMilkingShiftSummariesAsync(ulong dairyId, ulong zoneId, ulong parlorId)
        {
            var uri = $"{_baseUri}/{dairyId}/zones/{zoneId}/parlors/{parlorId}/milkings/shifts/stats";
            var parlorStatsResult = await _restClient.GetAsync<CollectionDto<PenMilkingShiftSummaryDto>>(uri);
            return parlorStatsResult;
        }
    }
}
