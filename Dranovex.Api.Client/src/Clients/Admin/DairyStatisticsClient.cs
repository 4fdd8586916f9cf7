/*
 * Reads aggregate dairy statistics for admin views, with each method issuing one GET under
 * statistics/dairies and returning the rest client's result as is. The client keeps no state
 * beyond the injected rest client, so the calls can run in any order. Most methods return a
 * collection, while the by-status call returns a single DTO.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Admin
{
    public class DairyStatisticsClient : IDairyStatisticsClient
    {
        /// <summary>
        /// All six routes begin with this prefix.
        /// </summary>
        private const string BaseUri = "statistics/dairies";

        private readonly IRestClient _restClient;

        public DairyStatisticsClient(IRestClient restClient)
        {
            // The rest client is kept for the object's lifetime and is not null-checked here.
            _restClient = restClient;
        }

        public async Task<RestResult<CollectionDto<DairyStatisticsByCountryDto>>> GetDairiesStatisticsByCountry()
        {
            return await _restClient.GetAsync<CollectionDto<DairyStatisticsByCountryDto>>($"{BaseUri}/bycountry");
        }

        public async Task<RestResult<CollectionDto<DairyStatisticsByDairyTypeDto>>> GetDairiesStatisticsByDairyType()
        {
            return await _restClient.GetAsync<CollectionDto<DairyStatisticsByDairyTypeDto>>($"{BaseUri}/bydairytype");
        }

        /// <summary>
        /// The route is per state within one country; the country is inserted into the path
        /// unencoded, so spaces or slashes change the route.
        /// </summary>
        public async Task<RestResult<CollectionDto<DairyStatisticsByStateDto>>> GetDairiesStatisticsByState(string country)
        {
            // e.g. country "US" requests statistics/dairies/bycountry/US/bystate.
            return await _restClient.GetAsync<CollectionDto<DairyStatisticsByStateDto>>($"{BaseUri}/bycountry/{country}/bystate");
        }

        public async Task<RestResult<DairyStatisticsByStatusDto>> GetDairiesStatisticsByStatus()
        {
            return await _restClient.GetAsync<DairyStatisticsByStatusDto>($"{BaseUri}/bystatus");
        }

        public async Task<RestResult<CollectionDto<DairyStatisticsBySupportVendorTypeDto>>> GetDairiesStatisticsBySupportVendorType()
        {
            return await _restClient.GetAsync<CollectionDto<DairyStatisticsBySupportVendorTypeDto>>($"{BaseUri}/bysupportvendortype");
        }

        public async Task<RestResult<CollectionDto<DairyStatisticsByStateDto>>> GetDairiesStatisticsByCountryByState()
        {
            // Returns the same DTO type as the per-country call but takes no country, and it uses
            // its own bycountrybystate route rather than a bycountry path.
            return await _restClient.GetAsync<CollectionDto<DairyStatisticsByStateDto>>($"{BaseUri}/bycountrybystate");
        }
    }
}
