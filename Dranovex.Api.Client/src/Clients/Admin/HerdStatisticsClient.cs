/*
 * Fetches herd-wide statistics with two GETs under statistics/herd, one for cow counts by breed
 * and one for herd counts by gender. Each returns a single DTO rather than a collection.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Client.Clients.Admin
{
    public class HerdStatisticsClient : IHerdStatisticsClient
    {
        /// <summary>
        /// Both routes append one segment to this prefix.
        /// </summary>
        private const string BaseUri = "statistics/herd";

        private readonly IRestClient _restClient;

        public HerdStatisticsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<CowCountByBreedDto>> GetCowCountByBreedAsync()
        {
            return await _restClient.GetAsync<CowCountByBreedDto>($"{BaseUri}/breed");
        }

        public async Task<RestResult<HerdCountByGenderDto>> GetHerdCountByGenderAsync()
        {
            return await _restClient.GetAsync<HerdCountByGenderDto>($"{BaseUri}/gender");
        }
    }
}
