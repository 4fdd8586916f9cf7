/*
 * Reads user statistics with one GET per breakdown under statistics/users: by country, dairy,
 * state or province within a country, status and type. Each call passes back the rest client's
 * result unchanged; the dairy breakdown returns a single DTO, while the others return collections.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Admin
{
    public class UserStatisticsClient : IUserStatisticsClient
    {
        /// <summary>
        /// All five routes append one segment to this prefix, and the state-province route adds the
        /// country after it.
        /// </summary>
        private const string BaseUri = "statistics/users";

        private readonly IRestClient _restClient;

        public UserStatisticsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<CollectionDto<UserCountryCountsDto>>> GetUserCountryCountsAsync()
        {
            return await _restClient.GetAsync<CollectionDto<UserCountryCountsDto>>($"{BaseUri}/country");
        }

        public async Task<RestResult<UserDairyCountsDto>> GetUserDairyCountsAsync()
        {
            return await _restClient.GetAsync<UserDairyCountsDto>($"{BaseUri}/dairy");
        }

        public async Task<RestResult<CollectionDto<UserStateProvinceCountsDto>>> GetUserStateProvinceCountsAsync(string country)
        {
            // country goes into the path as given, without escaping; e.g. "CA" requests
            // statistics/users/stateprovince/CA.
            return await _restClient.GetAsync<CollectionDto<UserStateProvinceCountsDto>>($"{BaseUri}/stateprovince/{country}");
        }

        public async Task<RestResult<CollectionDto<UserStatusCountsDto>>> GetUserStatusCountsAsync()
        {
            return await _restClient.GetAsync<CollectionDto<UserStatusCountsDto>>($"{BaseUri}/status");
        }

        public async Task<RestResult<CollectionDto<UserTypeCountsDto>>> GetUserTypeCountsAsync()
        {
            return await _restClient.GetAsync<CollectionDto<UserTypeCountsDto>>($"{BaseUri}/type");
        }
    }
}
