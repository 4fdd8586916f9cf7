using Refit;
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Admin
{
    /// <summary>
    /// Client for retrieving various user statistics.
    /// </summary>
    public interface IUserStatisticsClient
    {
        /// <summary>
        /// Gets all country counts.
        /// </summary>
        [Get("/userstats/countrycounts")]
        Task<RestResult<CollectionDto<UserCountryCountsDto>>> GetUserCountryCountsAsync();

        /// <summary>
        /// Gets a users best and average dairy counts.
        /// </summary>
        [Get("/userstats/userdairycounts")]
        Task<RestResult<UserDairyCountsDto>> GetUserDairyCountsAsync();

        /// <summary>
        /// Gets all province/state counts
        /// </summary>
        [Get("/userstats/stateprovincecounts")]
        Task<RestResult<CollectionDto<UserStateProvinceCountsDto>>> GetUserStateProvinceCountsAsync([AliasAs("country")] string country);

        /// <summary>
        /// Gets all user status counts.
        /// </summary>
        [Get("/userstats/statuscounts")]
        Task<RestResult<CollectionDto<UserStatusCountsDto>>> GetUserStatusCountsAsync();

        /// <summary>
        /// Gets all user type counts
        /// </summary>
        [Get("/userstats/typecounts")]
        Task<RestResult<CollectionDto<UserTypeCountsDto>>> GetUserTypeCountsAsync();
    }
}
