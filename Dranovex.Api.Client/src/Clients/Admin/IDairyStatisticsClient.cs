/*
 * Declares read-only statistics queries that group dairies by status, support vendor type, dairy
 * type, country and state. Only the by-status query returns a single DTO; the rest return
 * collections.
 */
using System.Threading.Tasks;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;

namespace Dranovex.Api.Client.Clients.Admin
{
    public interface IDairyStatisticsClient
    {
        Task<RestResult<DairyStatisticsByStatusDto>> GetDairiesStatisticsByStatus();

        Task<RestResult<CollectionDto<DairyStatisticsBySupportVendorTypeDto>>> GetDairiesStatisticsBySupportVendorType();
        
        Task<RestResult<CollectionDto<DairyStatisticsByDairyTypeDto>>> GetDairiesStatisticsByDairyType();

        Task<RestResult<CollectionDto<DairyStatisticsByCountryDto>>> GetDairiesStatisticsByCountry();

        /// <summary>
        /// Returns the states of one country with their dairy counts.
        /// </summary>
        Task<RestResult<CollectionDto<DairyStatisticsByStateDto>>> GetDairiesStatisticsByState(string country);

        /// <summary>
        /// Takes no country, yet returns the same DTO collection type as the single-country
        /// GetDairiesStatisticsByState.
        /// </summary>
        Task<RestResult<CollectionDto<DairyStatisticsByStateDto>>> GetDairiesStatisticsByCountryByState();
    }
}
