/*
 * Refit contract for a dairy's event teams: list, create and update. Create and update both POST
 * the same upsert DTO. Update adds eventTeamId to the path and returns only a bool, while create
 * returns the new team.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IEventTeamsClient
    {
        [Get("/dairies/{dairyId}/eventteams")]
        Task<RestResult<CollectionDto<EventTeamDto>>> GetByDairyAsync(ulong dairyId);

        [Post("/dairies/{dairyId}/eventteams")]
        Task<RestResult<EventTeamDto>> CreateAsync(ulong dairyId, [Body] EventTeamUpsertDto eventTeam);

        [Post("/dairies/{dairyId}/eventteams/{eventTeamId}")]
        Task<RestResult<bool>> UpdateAsync(ulong dairyId, ulong eventTeamId, [Body] EventTeamUpsertDto eventTeam);
    }
}
