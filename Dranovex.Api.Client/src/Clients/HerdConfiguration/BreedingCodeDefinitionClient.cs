/*
 * Wraps one dairy's breeding-code configuration endpoints in typed async calls. Each call hands a
 * route built from the dairy id to the injected rest client. Reads and inserts return the
 * deserialized DTOs. Update and delete read the response as a string and turn it into a boolean
 * with ToBooleanRestResult, so callers get success or failure instead of a body.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Client.RestClient;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    public class BreedingCodeDefinitionClient : IBreedingCodeDefinitionClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        public BreedingCodeDefinitionClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<CollectionDto<BreedingCodeDefinitionDto>>> GetBreedingCodeDefinitionsAsync(ulong dairyId)
        {
            return await _restClient.GetAsync<CollectionDto<BreedingCodeDefinitionDto>>(
                $"{BaseUri}/{dairyId}/config/breedingCodes");
        }

        public async Task<RestResult<BreedingCodeDefinitionDto>> InsertBreedingCodeDefinitionAsync(ulong dairyId, BreedingCodeDefinitionInsertDto breedingCodeDefinition)
        {
            return await _restClient.PostAsync<BreedingCodeDefinitionDto>(
                $"{BaseUri}/{dairyId}/config/breedingCodes", breedingCodeDefinition);
        }

        /// <summary>
        /// The breeding code is a single char and is put into the path as-is. For example, dairy 7
        /// and code 'A' give dairies/7/config/breedingCodes/A.
        /// </summary>
        public async Task<RestResult<bool>> UpdateBreedingCodeDefinitionAsync(ulong dairyId, char breedingCode, BreedingCodeDefinitionUpdateDto breedingCodeDefinition)
        {
            return (await _restClient.PutAsync<string>(
                $"{BaseUri}/{dairyId}/config/breedingCodes/{breedingCode}", breedingCodeDefinition)).ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> DeleteBreedingCodeDefinitionAsync(ulong dairyId, char breedingCode)
        {
            return (await _restClient.DeleteAsync<string>(
                $"{BaseUri}/{dairyId}/config/breedingCodes/{breedingCode}")).ToBooleanRestResult();
        }
    }
}
