/*
 * Wraps the dairy-scoped source-farm configuration endpoints of the REST API. Every route is built
 * from the "dairies" base, the dairy id and "config/sourceFarms", and all traffic goes through the
 * one injected IRestClient. Reads return the client's RestResult as is, while create and update
 * pass their response through ToBooleanRestResult before returning it.
 */
#region Using Directives

using System.Threading.Tasks;

using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;

#endregion

namespace Dranovex.Api.Client.Clients
{
    public class SourceFarmsClient : ISourceFarmsClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        /// <summary>
        /// The injected client is the only state; every method sends its request through it.
        /// </summary>
        public SourceFarmsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<CollectionDto<SourceFarmDto>>> GetSourceFarmsAsync(ulong dairyId)
        {
            // For dairyId 42 the request is a GET to "dairies/42/config/sourceFarms".
            return await _restClient.GetAsync<CollectionDto<SourceFarmDto>>($"{BaseUri}/{dairyId}/config/sourceFarms");
        }

        public async Task<RestResult<bool>> CreateSourceFarmAsync(ulong dairyId, SourceFarmCreateDto sourceFarm)
        {
            // Posts the create DTO as the request body to the collection route.
            return (await _restClient.PostAsync<bool>($"{BaseUri}/{dairyId}/config/sourceFarms", sourceFarm)).ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> UpdateSourceFarmAsync(ulong dairyId, ulong sourceFarmId, SourceFarmUpdateDto sourceFarm)
        {
            // Same route as the list plus the farm id, for example
            // "dairies/42/config/sourceFarms/9" with a PUT.
            return (await _restClient.PutAsync<bool>($"{BaseUri}/{dairyId}/config/sourceFarms/{sourceFarmId}", sourceFarm)).ToBooleanRestResult();
        }

        public async Task<RestResult<SourceFarmNumberDto>> GetNextSourceFarmNumberAsync(ulong dairyId)
        {
            // Asks the server for the next farm number for this dairy.
            return await _restClient.GetAsync<SourceFarmNumberDto>($"{BaseUri}/{dairyId}/config/sourceFarms/nextNumber");
        }
    }
}
