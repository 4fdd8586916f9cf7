/*
 * Declares parlor reporting calls, implemented by Refit. The calls read last-day cow stall
 * milkings for one parlor shift, ingest a rotary parlor milking summary, and read last-day rotary
 * summaries and meter performance summaries.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Parlor;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IParlorReportsClient
    {
        /// <summary>
        /// shiftNumber is an int path segment next to the dairy and parlor ids.
        /// </summary>
        [Get("/dairies/{dairyId}/parlors/{parlorId}/last-day-cows-stalls-milkings/{shiftNumber}")]
        Task<RestResult<CollectionDto<DairyCowStallMilkingDto>>> GetLastDayDairyCowStallMilkingsByParlorShiftAsync(
            ulong dairyId, ulong parlorId, int shiftNumber);

        /// <summary>
        /// The only write here: it POSTs an upsert DTO and returns a RotaryParlorMilkingSummaryDto.
        /// </summary>
        [Post("/dairies/{dairyId}/rotary-parlors/milking-summaries")]
        Task<RestResult<RotaryParlorMilkingSummaryDto>> IngestRotaryParlorMilkingSummaryAsync(ulong dairyId,
            RotaryParlorMilkingSummaryUpsertDto rotaryParlorMilkingSummaryUpsertDto);

        [Get("/dairies/{dairyId}/rotary-parlors/{parlorId}/last-day-rotary-parlor-milking-summaries")]
        Task<RestResult<CollectionDto<RotaryParlorMilkingSummaryDto>>>
            GetLastDayRotaryParlorMilkingSummariesAsync(ulong dairyId, ulong parlorId);

        /// <summary>
        /// Needs the zone as well as the parlor, unlike the other last-day calls.
        /// </summary>
        [Get("/dairies/{dairyId}/zones/{zoneId}/parlors/{parlorId}/last-day-meter-performance-summaries")]
        Task<RestResult<CollectionDto<MeterPerformanceSummaryDto>>> GetLastDayMeterPerformanceSummariesAsync(
            ulong dairyId, ulong zoneId, ulong parlorId);
    }
}
