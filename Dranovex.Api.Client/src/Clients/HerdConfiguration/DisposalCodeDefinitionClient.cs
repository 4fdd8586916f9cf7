/*
 * Wraps the dairy-scoped disposal code configuration endpoints in typed calls. Each call forwards
 * one HTTP request to the injected IRestClient on a path built from
 * dairies/{dairyId}/config/disposalCodes. Listing and insertion return the parsed DTOs. Update and
 * delete read the response as a string and convert it into a RestResult<bool> through
 * ToBooleanRestResult.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    public class DisposalCodeDefinitionClient : IDisposalCodeDefinitionClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        public DisposalCodeDefinitionClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// For dairyId 7 the request goes to dairies/7/config/disposalCodes, and the reply is
        /// parsed as a collection of definitions.
        /// </summary>
        public async Task<RestResult<CollectionDto<DisposalCodeDefinitionDto>>> GetDisposalCodeDefinitionsAsync(ulong dairyId)
        {
            return await _restClient
                .GetAsync<CollectionDto<DisposalCodeDefinitionDto>>($"{BaseUri}/{dairyId}/config/disposalCodes");
        }

        public async Task<RestResult<DisposalCodeDefinitionDto>> InsertDisposalCodeDefinitionAsync(
            ulong dairyId, DisposalCodeDefinitionInsertDto disposalCodeDefinitionUpdateDto)
        {
            return await _restClient.PostAsync<DisposalCodeDefinitionDto>(
                $"{BaseUri}/{dairyId}/config/disposalCodes", disposalCodeDefinitionUpdateDto);
        }

        public async Task<RestResult<bool>> UpdateDisposalCodeDefinitionAsync(ulong dairyId, int disposalCode,
            DisposalCodeDefinitionUpdateDto disposalCodeDefinitionUpdateDto)
        {
            // The disposal code is a path segment, so code 12 on dairy 7 gives
            // dairies/7/config/disposalCodes/12, and the definition travels in the body.
            var result = await _restClient.PutAsync<string>(
                $"{BaseUri}/{dairyId}/config/disposalCodes/{disposalCode}", disposalCodeDefinitionUpdateDto);

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<bool>> DeleteDisposalCodeDefinitionAsync(ulong dairyId, int disposalCode)
        {
            var result = await _restClient.DeleteAsync<string>($"{BaseUri}/{dairyId}/config/disposalCodes/{disposalCode}");

            return result.ToBooleanRestResult();
        }
    }
}
