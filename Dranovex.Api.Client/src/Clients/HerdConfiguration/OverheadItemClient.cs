/*
 * Reads and writes a dairy's overhead item configuration through the injected IRestClient, using
 * paths under dairies/{dairyId}/config/overheadItems.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    public class OverheadItemClient : IOverheadItemClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        public OverheadItemClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<OverheadItemsDto>> GetOverheadItemsAsync(ulong dairyId)
        {
            return await _restClient
                .GetAsync<OverheadItemsDto>($"{BaseUri}/{dairyId}/config/overheadItems");
        }

        /// <summary>
        /// A single PUT to the item's own path serves both insert and update, and the last segment
        /// of that path is the string form of overheadItemNumber. The string response is reduced to
        /// a RestResult&lt;bool&gt;.
        /// </summary>
        public async Task<RestResult<bool>> UpsertOverheadItemAsync(ulong dairyId,
            OverheadItemNumber overheadItemNumber,
            OverheadItemUpdateDto overheadItem)
        {
            var result = await _restClient.PutAsync<string>(
                $"{BaseUri}/{dairyId}/config/overheadItems/{overheadItemNumber}", overheadItem);

            return result.ToBooleanRestResult();
        }
    }
}
