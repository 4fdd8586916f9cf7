/*
 * Declares the parlor calls of a dairy, implemented by Refit. The calls read dashboard overviews
 * and parlor statuses, add and update pen milkings, and page pen milking summaries for the whole
 * dairy, one pen or one zone. The three summary calls share PenMilkingSummaryQueryDto, which
 * [Query] flattens into the query string.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Parlor;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IParlorClient
    {
        [Get("/dairies/{dairyId}/parlor-overview")]
        Task<RestResult<DashboardOverviewDto>> GetParlorOverviewAsync(ulong dairyId);

        /// <summary>
        /// Same route as GetHydratedOverviewAsync in IHerdClient.
        /// </summary>
        [Get("/dairies/{dairyId}/hydrated-overview")]
        Task<RestResult<HydratedDashboardDefinitionDto>> GetHydratedOverviewAsync(ulong dairyId);

        [Get("/dairies/{dairyId}/parlor")]
        Task<RestResult<CollectionDto<ParlorDto>>> GetParlorStatusesAsync(ulong dairyId);

        /// <summary>
        /// Adds a milking with PUT. UpdatePenMilkingAsync below changes an entry by milkingId with
        /// PATCH, sending the same PenMilkingEntryDto.
        /// </summary>
        [Put("/dairies/{dairyId}/now/milkadderpenmilkings")]
        Task<RestResult<PenMilkingDto>> AddPenMilkingAsync(ulong dairyId, PenMilkingEntryDto penMilkingEntryDto);

        [Patch("/dairies/{dairyId}/now/milkupdaterpenmilkings/{milkingId}")]
        Task<RestResult<PenMilkingDto>> UpdatePenMilkingAsync(ulong dairyId, ulong milkingId,
            PenMilkingEntryDto penMilkingEntryDto);

        [Get("/dairies/{dairyId}/now/milkings")]
        Task<RestResult<QueryResultDto<PenMilkingSummaryDto>>> GetPenMilkingsByDairyAsync(ulong dairyId,
            [Query] PenMilkingSummaryQueryDto queryDto);

        [Get("/dairies/{dairyId}/now/milkings/pens/{penId}")]
        Task<RestResult<QueryResultDto<PenMilkingSummaryDto>>> GetPenMilkingsByPenAsync(ulong dairyId, ulong penId,
            [Query] PenMilkingSummaryQueryDto queryDto);

        [Get("/dairies/{dairyId}/now/milkings/zones/{zoneId}")]
        Task<RestResult<QueryResultDto<PenMilkingSummaryDto>>> GetPenMilkingsByZoneAsync(ulong dairyId, ulong zoneId,
            [Query] PenMilkingSummaryQueryDto queryDto);
    }
}
