using Refit;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    /// <summary>
    /// Defines methods to interact with the ReproductionCodeDefinition endpoints.
    /// </summary>
    [Headers("Content-Type: application/json", "Accept: application/json")]
    public interface IReproductionCodeDefinitionClient
    {
        /// <summary>
        /// Updates a specific reproduction code definition asynchronously.
        /// </summary>
        [Put("/dairies/{dairyId}/configuration/reproductioncodes/{reproductionCode}")]
        Task<RestResult<bool>> UpdateReproductionCodeDefinitionAsync(ulong dairyId,int reproductionCode, ReproductionCodeDefinitionUpdateDto reproductionCodeDefinitionUpdateDto);
    }
}
