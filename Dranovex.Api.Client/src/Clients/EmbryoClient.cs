namespace Dranovex.Api.Client.Clients
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Dranovex.Api.Client.RestClient;
    using Dranovex.Api.Client.Result;
    using Dranovex.Api.Shared.Models;
    using Dranovex.Api.Shared.Models.Herd;
    using Dranovex.Models.Sorting;

    /// <summary>
    /// Wraps the embryo endpoints under herd/{dairyId}/embryos. The list calls differ only in the
    /// state segment: fresh, frozen or transferred.
    /// </summary>
    public class EmbryoClient : Interfaces.IEmbryoClient
    {
        /// <summary>
        /// The base API URI used by this client.
        /// </summary>
        private const string BaseUri = "herd";

        private readonly IRestClient _restClient;

        public EmbryoClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// These segments are shared by reads and writes. For example, fresh serves both GET (list)
        /// and POST (add).
        /// </summary>
        private const string FreshApiRoute = "fresh";
        private const string FrozenApiRoute = "frozen";
        private const string TransferredApiRoute = "transferred";
        private const string ReserveApiRoute = "reserve";
        private const string CancelReserveApiRoute = "cancel-reserve";

        /// <summary>
        /// Gets a single embryo asynchronously by the specified dairy and embryo identifiers.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="embryoId">The embryo identifier.</param>
        public async Task<RestResult<DairyEmbryoDto>> GetAsync(ulong dairyId, ulong embryoId)
        {
            var uri = $"{BaseUri}/{dairyId}/embryos/{embryoId}";

            return await _restClient.GetAsync<DairyEmbryoDto>(uri);
        }

        /// <summary>
        /// Gets all fresh embryos asynchronously for the specified dairy.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="conditionsDto">The conditions DTO.</param>
        /// <param name="sortingDto">The sorting DTO.</param>
        public async Task<RestResult<QueryResultDto<DairyEmbryoDto>>> GetFreshAsync(ulong dairyId,
            EmbryoQueryConditionsDto conditionsDto, SortingDto<DairyEmbryoSort> sortingDto)
        {
            // A null filter or sort is replaced by a default instance so that AsQueryString can
            // always be called. This means null means "no conditions" rather than failing.
            if (conditionsDto == null)
            {
                conditionsDto = new EmbryoQueryConditionsDto();
            }
            if (sortingDto == null )
            {
                sortingDto = new SortingDto<DairyEmbryoSort>();
            }
            // The state segment picks the embryo set. The conditions come before the sort in the
            // query string.
            var uri = $"{BaseUri}/{dairyId}/embryos/{FreshApiRoute}?{conditionsDto.AsQueryString()}&{sortingDto.AsQueryString()}";

            return await _restClient.GetAsync<QueryResultDto<DairyEmbryoDto>>(uri);
        }

        /// <summary>
        /// Gets all frozen embryos asynchronously for the specified dairy.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="conditionsDto">The conditions DTO.</param>
        /// <param name="sortingDto">The sorting DTO.</param>
        public async Task<RestResult<QueryResultDto<DairyEmbryoDto>>> GetFrozenAsync(ulong dairyId,
            EmbryoQueryConditionsDto conditionsDto, SortingDto<DairyEmbryoSort> sortingDto)
        {
            if (conditionsDto == null)
            {
                conditionsDto = new EmbryoQueryConditionsDto();
            }
            if (sortingDto == null)
            {
                sortingDto = new SortingDto<DairyEmbryoSort>();
            }

            // This follows the same null defaulting and query layout as the fresh list.
            var uri = $"{BaseUri}/{dairyId}/embryos/{FrozenApiRoute}?{conditionsDto.AsQueryString()}&{sortingDto.AsQueryString()}";

            return await _restClient.GetAsync<QueryResultDto<DairyEmbryoDto>>(uri);
        }

        /// <summary>
        /// Gets all transferred embryos asynchronously for the specified dairy.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="conditionsDto">The conditions DTO.</param>
        /// <param name="sortingDto">The sorting DTO.</param>
        public async Task<RestResult<QueryResultDto<DairyEmbryoDto>>> GetTransferredAsync(ulong dairyId,
            EmbryoQueryConditionsDto conditionsDto, SortingDto<DairyEmbryoSort> sortingDto)
        {
            if (conditionsDto == null)
            {
                conditionsDto = new EmbryoQueryConditionsDto();
            }
            if (sortingDto == null)
            {
                sortingDto = new SortingDto<DairyEmbryoSort>();
            }

            // This follows the same null defaulting and query layout as the fresh list.
            var uri = $"{BaseUri}/{dairyId}/embryos/{TransferredApiRoute}?{conditionsDto.AsQueryString()}&{sortingDto.AsQueryString()}";

            return await _restClient.GetAsync<QueryResultDto<DairyEmbryoDto>>(uri);
        }

        /// <summary>
        /// Reserve an embryo
        /// </summary>
        /// <param name="dairyId">Dairy Id</param>
        /// <param name="reservation">Reservation information</param>
        public async Task<RestResult<bool>> ReserveAsync(ulong dairyId, EmbryoReservationDto reservation)
        {
            var uri = $"{BaseUri}/{dairyId}/embryos/{ReserveApiRoute}";

            // Reservation is a PUT to a fixed route, so the reservation DTO must identify the
            // embryo.
            return (await _restClient.PutAsync<EmbryoReservationDto>(uri, reservation)).ToBooleanRestResult();
        }

        /// <summary>
        /// Cancel reserve of an embryo
        /// </summary>
        /// <param name="dairyId">Dairy Id</param>
        /// <param name="embryoId">Embryo Id</param>
        public async Task<RestResult<bool>> CancelReserveAsync(ulong dairyId, ulong embryoId)
        {
            var uri = $"{BaseUri}/{dairyId}/embryos/{CancelReserveApiRoute}";

            // The route has no embryo id, so the id is sent as the request body instead.
            return (await _restClient.PutAsync<bool>(uri, embryoId)).ToBooleanRestResult();
        }

        /// <summary>
        /// Adds fresh embryo asynchronously to specified dairy.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="embryo">The creation DTO of embryo.</param>
        public async Task<RestResult<CollectionDto<DairyEmbryoDto>>> AddFreshAsync(ulong dairyId,
            DairyEmbryoCreateDto embryo)
        {
            var uri = $"{BaseUri}/{dairyId}/embryos/{FreshApiRoute}";
            // Adding returns a collection, because one create DTO can produce several embryo
            // records.
            return await _restClient.PostAsync<CollectionDto<DairyEmbryoDto>>(uri, embryo);
        }

        /// <summary>
        /// Adds frozen embryo asynchronously to specified dairy.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="embryo">The creation DTO of embryo.</param>
        public async Task<RestResult<CollectionDto<DairyEmbryoDto>>> AddFrozenAsync(ulong dairyId,
            DairyEmbryoCreateDto embryo)
        {
            var uri = $"{BaseUri}/{dairyId}/embryos/{FrozenApiRoute}";
            return await _restClient.PostAsync<CollectionDto<DairyEmbryoDto>>(uri, embryo);
        }

        /// <summary>
        /// Updates multiple embryos asynchronously to specified dairy.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="embryoEditDto">Information to edit for a set of embryos</param>
        public async Task<RestResult<bool>> UpdateAsync(ulong dairyId,
            DairyEmbryoEditDto embryoEditDto)
        {
            var uri = $"{BaseUri}/{dairyId}/embryos";
            // One PUT edits a set of embryos that the DTO describes. The response is reduced to a
            // success flag.
            return (await _restClient.PutAsync<string>(uri, embryoEditDto)).ToBooleanRestResult();
        }

        /// <summary>
        /// Removes multiple embryos asynchronously from specified dairy.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="ids">List of embryos to be removed</param>
        public async Task<RestResult<bool>> RemoveAsync(ulong dairyId,
            List<ulong> ids)
        {
            var uri = $"{BaseUri}/{dairyId}/embryos/remove";
            // Removal sends the id list as the body of a DELETE to the "remove" route, rather than
            // putting ids in the path.
            return (await _restClient.DeleteAsync<string>(uri, ids)).ToBooleanRestResult();
        }
    }
}
