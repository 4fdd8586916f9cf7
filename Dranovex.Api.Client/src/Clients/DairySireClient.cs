namespace Dranovex.Api.Client.Clients
{
    using System.Threading.Tasks;
    using RestClient;
    using Result;
    using Shared.Models;
    using Shared.Models.Herd;
    using Dranovex.Models.Sorting;

     /// <summary>
     /// Wraps the sire endpoints under herd/{dairyId}/sires.
     /// </summary>
     public class DairySireClient : Interfaces.IDairySireClient
    {
        /// <summary>
        /// The base API URI used by this client.
        /// </summary>
        private const string _baseUri = "herd";

        private readonly IRestClient _restClient;

        public DairySireClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// Inserts asynchronously a dairy sire for the specified dairy.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="upsertDto">The upsert DTO.</param>
        public async Task<RestResult<bool>> InsertDairySireAsync(ulong dairyId, DairySireUpsertDto upsertDto)
        {
            // The response is typed as the upsert DTO, but ToBooleanRestResult reduces it to a
            // success flag, so any server-assigned id is not passed back to the caller.
            return (await _restClient.PostAsync<DairySireUpsertDto>($"{_baseUri}/{dairyId}/sires", upsertDto)).ToBooleanRestResult();
        }

        /// <summary>
        /// Gets the dairy sires asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="queryDto">The query dto.</param>
        /// <param name="sortingDto">The sorting dto.</param>
        /// <returns></returns>
        public async Task<RestResult<QueryResultDto<DairySireDto>>> GetDairySiresAsync(
              ulong dairyId, QueryDto queryDto, SortingDto<DairySireSort> sortingDto)
        {
            // queryDto and sortingDto are both dereferenced, so null for either throws before the
            // request. Their query strings are joined with '&' in the order query first, then
            // sorting.
            return await _restClient.GetAsync<QueryResultDto<DairySireDto>>($"{_baseUri}/{dairyId}/sires?{queryDto.AsQueryString()}&{sortingDto.AsQueryString()}");
        }

        /// <summary>
        /// Updates the dairy sire asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="dairySireId">The dairy sire identifier.</param>
        /// <param name="upsertDto">The upsert dto.</param>
        /// <returns></returns>
        public async Task<RestResult<bool>> UpdateDairySireAsync(ulong dairyId, ulong dairySireId, DairySireUpsertDto upsertDto)
        {
            // The sire id goes in the path, while the upsert DTO carries the new values. Only
            // success or failure is returned.
            return (await _restClient.PutAsync<DairySireUpsertDto>($"{_baseUri}/{dairyId}/sires/{dairySireId}", upsertDto)).ToBooleanRestResult();
        }

        /// <summary>
        /// Deletes the dairy sire asynchronous.
        /// </summary>
        /// <param name="dairyId">The dairy identifier.</param>
        /// <param name="dairySireId">The dairy sire identifier.</param>
        /// <returns></returns>
        public async Task<RestResult<bool>> DeleteDairySireAsync(ulong dairyId, ulong dairySireId)
        {
            // The body is read as a string and discarded; only the outcome is kept.
            return (await _restClient.DeleteAsync<string>($"{_baseUri}/{dairyId}/sires/{dairySireId}")).ToBooleanRestResult();
        }
    }
}
