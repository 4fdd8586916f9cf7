/*
 * Sends updates of a dairy's reproduction code definitions through the injected IRestClient.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    public class ReproductionCodeDefinitionClient : IReproductionCodeDefinitionClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        public ReproductionCodeDefinitionClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// Puts the definition to dairies/{dairyId}/config/reproductionCodes/{reproductionCode}, so
        /// code 4 on dairy 7 goes to dairies/7/config/reproductionCodes/4. The string response is
        /// reduced to a RestResult&lt;bool&gt; through ToBooleanRestResult.
        /// </summary>
        public async Task<RestResult<bool>> UpdateReproductionCodeDefinitionAsync(ulong dairyId, int reproductionCode,
            ReproductionCodeDefinitionUpdateDto reproductionCodeDefinitionUpdateDto)
        {
            var result = await _restClient.PutAsync<string>(
                $"{BaseUri}/{dairyId}/config/reproductionCodes/{reproductionCode}",
                reproductionCodeDefinitionUpdateDto);

            return result.ToBooleanRestResult();
        }
    }
}
