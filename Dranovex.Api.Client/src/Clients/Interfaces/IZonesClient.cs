using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    /// <summary>
    /// Client contract for zones. All calls except UpdateZoneAsync take the dairy id, and
    /// UpdateZoneAsync must rely on the DTO alone to find the zone.
    /// </summary>
    public interface IZonesClient
    {
        /// <summary>
        /// Creates a new zone within a dairy
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="zone"></param>
        /// <returns></returns>
        Task<RestResult<ZoneDto>> CreateZoneAsync(ulong dairyId, ZoneCreateDto zone);

        /// <summary>
        /// Queries for a zone by id
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="zoneId"></param>
        /// <returns></returns>
        Task<RestResult<ZoneDto>> GetZoneAsync(ulong dairyId, ulong zoneId);

        /// <summary>
        /// Queries for zones
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="page"></param>
        /// <param name="pageSize"></param>
        /// <param name="includePens"></param>
        /// <param name="calculateStatistics"></param>
        /// <returns></returns>
        Task<RestResult<QueryResultDto<ZoneDto>>> GetZonesAsync(ulong dairyId, int page, int pageSize, bool includePens = false, bool calculateStatistics = false);

        /// <summary>
        /// Updates an existing zone
        /// </summary>
        /// <param name="zone"></param>
        /// <returns></returns>
        Task<RestResult<bool>> UpdateZoneAsync(ZoneUpdateDto zone);

        /// <summary>
        /// Deletes a zone based on the zone id
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="zoneId"></param>
        /// <returns></returns>
        Task<RestResult<bool>> DeleteZoneAsync(ulong dairyId, ulong zoneId);

        /// <summary>
        /// Undeletes a zone based on the zone id
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="zoneId"></param>
        /// <returns></returns>
        Task<RestResult<bool>> UndeleteZoneAsync(ulong dairyId, ulong zoneId);
    }
}
