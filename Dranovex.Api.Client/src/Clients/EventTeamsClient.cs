/*
 * Reads, creates and updates event teams in one dairy's configuration, all under
 * dairies/{dairyId}/config/eventTeams. Get returns the whole collection, and create posts an
 * EventTeamUpsertDto and returns the resulting EventTeamDto. Update puts the same DTO type to the
 * team's id and passes the bool response through ToBooleanRestResult before returning it.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Client.Clients
{
    public class EventTeamsClient : IEventTeamsClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        public EventTeamsClient(IRestClient restClient) => _restClient = restClient;

        public async Task<RestResult<CollectionDto<EventTeamDto>>> GetByDairyAsync(ulong dairyId)
            => await _restClient.GetAsync<CollectionDto<EventTeamDto>>($"{BaseUri}/{dairyId}/config/eventTeams");

        public async Task<RestResult<EventTeamDto>> CreateAsync(ulong dairyId, EventTeamUpsertDto eventTeam)
            => await _restClient.PostAsync<EventTeamDto>($"{BaseUri}/{dairyId}/config/eventTeams", eventTeam);

        public async Task<RestResult<bool>> UpdateAsync(ulong dairyId, ulong eventTeamId, EventTeamUpsertDto eventTeam)
        {
            var response = await _restClient.PutAsync<bool>($"{BaseUri}/{dairyId}/config/eventTeams/{eventTeamId}", eventTeam);

            return response.ToBooleanRestResult();
        }
    }
}
