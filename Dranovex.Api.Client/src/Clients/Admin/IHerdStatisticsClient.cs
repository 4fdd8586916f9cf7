/*
 * Declares two parameterless statistics queries, cow counts by breed and herd counts by gender,
 * each returned as one DTO.
 */
using System.Threading.Tasks;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;

namespace Dranovex.Api.Client.Clients.Admin
{
    public interface IHerdStatisticsClient
    {
        Task<RestResult<CowCountByBreedDto>> GetCowCountByBreedAsync();

        Task<RestResult<HerdCountByGenderDto>> GetHerdCountByGenderAsync();
    }
}
