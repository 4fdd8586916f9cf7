/*
 * Refit contract to list, create and update a dairy's source farms and to fetch the next source
 * farm number.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface ISourceFarmsClient
    {
        /// <summary>
        /// The no-cache header asks any cache to revalidate, so the list reflects creates and
        /// updates made just before.
        /// </summary>
        [Get("/dairies/{dairyId}/sourceFarms")]
        [Headers("Cache-Control: no-cache")]
        Task<RestResult<CollectionDto<SourceFarmDto>>> GetSourceFarmsAsync(ulong dairyId);

        /// <summary>
        /// Only a bool comes back, so the caller has to read the list again to see the new farm.
        /// </summary>
        [Post("/dairies/{dairyId}/sourceFarms")]
        Task<RestResult<bool>> CreateSourceFarmAsync(ulong dairyId, [Body] SourceFarmCreateDto sourceFarm);

        [Put("/dairies/{dairyId}/sourceFarms/{sourceFarmId}")]
        Task<RestResult<bool>> UpdateSourceFarmAsync(ulong dairyId, ulong sourceFarmId,
            [Body] SourceFarmUpdateDto sourceFarm);

        [Get("/dairies/{dairyId}/sourceFarms/newSourceFarmNumber")]
        Task<RestResult<SourceFarmNumberDto>> GetNextSourceFarmNumberAsync(ulong dairyId);
    }
}
