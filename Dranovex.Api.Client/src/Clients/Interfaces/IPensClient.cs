using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    /// <summary>
    /// Refit contract for pen calls; every route is scoped to a dairy, so the dairyId argument
    /// fills the {dairyId} segment of each path.
    /// </summary>
    public interface IPensClient
    {
        /// <summary>
        ///     Get list of pens from oldest to newest by
        ///     using query string variables Page and Page_Size
        ///     to manipulate the data set. To begin use
        ///     ?page=0&amp;page_Size=10.
        /// </summary>
        /// <returns></returns>
        [Get("/dairies/{dairyId}/pens")]
        [Headers("Cache-Control: no-cache")]
        Task<RestResult<CollectionDto<PenDto>>> GetAsync(ulong dairyId, [Query] QueryDto queryDto);

        /// <summary>
        /// Query DTO properties are flattened into the query string by Refit, so renaming a
        /// property changes the parameter name the server sees.
        /// </summary>
        [Get("/dairies/{dairyId}/pens/aggregates")]
        Task<RestResult<QueryResultDto<AggregatedPenDto>>> GetAggregatedPensAsync(ulong dairyId,
            [Query] AggregatePensQueryDto queryDto);

        /// <summary>
        /// Returns the aggregate for a single pen; both ids go into the path, so neither can be
        /// omitted.
        /// </summary>
        [Get("/dairies/{dairyId}/pens/{penId}/aggregate")]
        Task<RestResult<AggregatedPenDto>> GetAggregatedPenAsync(ulong dairyId, ulong penId);

        /// <summary>
        ///     Get a list of Pens by a Dairy and zone
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="zoneId"></param>
        /// <returns></returns>
        [Get("/dairies/{dairyId}/zones/{zoneId}/pens")]
        Task<RestResult<CollectionDto<PenDto>>> GetAsync(ulong dairyId, ulong zoneId);

        /// <summary>
        ///     Create a new pen by a Dairy.
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="pen"></param>
        ///
        [Post("/dairies/{dairyId}/pens")]
        Task<RestResult<PenDto>> CreateAsync(ulong dairyId, PenCreateDto pen);

        /// <summary>
        ///     Update a new penby a Dairy.
        /// </summary>
        /// <param name="dairyId"></param>
        /// <param name="penId"></param>
        /// <param name="pen"></param>
        ///
        [Put("/dairies/{dairyId}/pens/{penId}")]
        Task<RestResult<PenDto>> UpdatePenAsync(ulong dairyId, ulong penId, PenUpdateDto pen);

        /// <summary>
        /// The bool result is the server's answer, separate from whether the HTTP call itself
        /// succeeded.
        /// </summary>
        [Delete("/dairies/{dairyId}/pens/{penId}")]
        Task<RestResult<bool>> DeleteAsync(ulong dairyId, ulong penId);

        /// <summary>
        /// Sent as a POST even though it only reads animals, so paging values travel in the query
        /// string of a POST request.
        /// </summary>
        [Post("/dairies/{dairyId}/pens/{penId}/animals")]
        Task<RestResult<QueryResultDto<PenAnimalDto>>> GetAnimalsAsync(ulong dairyId, ulong penId,
            [Query] PaginationQueryDto queryDto);

        /// <summary>
        /// Asks the server for the next pen number instead of computing it locally, so two clients
        /// do not pick the same number from stale data.
        /// </summary>
        [Get("/dairies/{dairyId}/pens/newPenNumber")]
        Task<RestResult<PenNumberDto>> GetNextPenNumberAsync(ulong dairyId);
    }
}
