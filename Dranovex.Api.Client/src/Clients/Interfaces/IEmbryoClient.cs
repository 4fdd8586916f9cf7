/*
 * Refit contract for a dairy's embryos: read one, list fresh, frozen or transferred embryos,
 * reserve and cancel reservations, add fresh or frozen stock, edit and remove. The three list
 * calls take the same condition and sorting DTOs and differ only in the route segment. The two add
 * calls differ the same way.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IEmbryoClient
    {
        [Get("/dairies/{dairyId}/embryos/{embryoId}")]
        Task<RestResult<DairyEmbryoDto>> GetAsync(ulong dairyId, ulong embryoId);

        /// <summary>
        /// conditionsDto and sortingDto are both flattened into query-string pairs, and the result
        /// is a paged QueryResultDto.
        /// </summary>
        [Get("/dairies/{dairyId}/embryos/fresh")]
        Task<RestResult<QueryResultDto<DairyEmbryoDto>>> GetFreshAsync(ulong dairyId, [Query(CollectionFormat.Multi)] EmbryoQueryConditionsDto conditionsDto, [Query(CollectionFormat.Multi)] SortingDto<DairyEmbryoSort> sortingDto);

        [Get("/dairies/{dairyId}/embryos/frozen")]
        Task<RestResult<QueryResultDto<DairyEmbryoDto>>> GetFrozenAsync(ulong dairyId, [Query(CollectionFormat.Multi)] EmbryoQueryConditionsDto conditionsDto, [Query(CollectionFormat.Multi)] SortingDto<DairyEmbryoSort> sortingDto);

        [Get("/dairies/{dairyId}/embryos/transferred")]
        Task<RestResult<QueryResultDto<DairyEmbryoDto>>> GetTransferredAsync(ulong dairyId, [Query(CollectionFormat.Multi)] EmbryoQueryConditionsDto conditionsDto, [Query(CollectionFormat.Multi)] SortingDto<DairyEmbryoSort> sortingDto);

        /// <summary>
        /// Reservation sends its DTO as the body to a collection-level route. Cancellation instead
        /// names one embryo in the path and sends no body.
        /// </summary>
        [Post("/dairies/{dairyId}/embryos/reserve")]
        Task<RestResult<bool>> ReserveAsync(ulong dairyId, [Body] EmbryoReservationDto reservation);

        [Post("/dairies/{dairyId}/embryos/{embryoId}/cancelreservation")]
        Task<RestResult<bool>> CancelReserveAsync(ulong dairyId, ulong embryoId);

        /// <summary>
        /// A single create DTO comes back as a collection of embryo DTOs, not a single one.
        /// </summary>
        [Post("/dairies/{dairyId}/embryos/fresh")]
        Task<RestResult<CollectionDto<DairyEmbryoDto>>> AddFreshAsync(ulong dairyId, [Body] DairyEmbryoCreateDto embryo);

        [Post("/dairies/{dairyId}/embryos/frozen")]
        Task<RestResult<CollectionDto<DairyEmbryoDto>>> AddFrozenAsync(ulong dairyId, [Body] DairyEmbryoCreateDto embryo);

        /// <summary>
        /// Edits are POSTed to the collection root, and the route names no embryo.
        /// </summary>
        [Post("/dairies/{dairyId}/embryos")]
        Task<RestResult<bool>> UpdateAsync(ulong dairyId, [Body] DairyEmbryoEditDto embryoEditDto);

        /// <summary>
        /// Removal uses POST with a JSON list of ids rather than DELETE, so several embryos go in
        /// one call.
        /// </summary>
        [Post("/dairies/{dairyId}/embryos/remove")]
        Task<RestResult<bool>> RemoveAsync(ulong dairyId, [Body]List<ulong> ids);
    }
}
