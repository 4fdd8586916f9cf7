using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Client.Clients
{
    /// <summary>
    /// Reads and writes per-cow item values under "herd/{dairyId}/cows"; unlike the worklist client
    /// it builds routes without a shared base constant.
    /// </summary>
    public class ItemsClient : IItemsClient
    {
        private readonly IRestClient _restClient;

        public ItemsClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// Sets items for a single cow; the bulk overload below sets them for many cows and adds
        /// validation switches.
        /// </summary>
        public async Task<RestResult<bool>> SetItemsAsync(ulong dairyId, ulong dairyCowId, ItemsChangeDataDto changeData)
        {
            var result = await _restClient.PutAsync<bool>($"herd/{dairyId}/cows/{dairyCowId}/items", changeData);
            return result;
        }

		/// <summary>
        /// PUT herd/{dairyId}/cows/items?validateRequiredItems={validateRequiredItems}&ignoreUndefinedItems={ignoreUndefinedItems}
        /// </summary>
        /// <param name="dairyId">DairyCharacteristic.Id</param>
		/// <param name="dairyCowsItemChangesDto">A list of dairyCows and their itemValues to update. <see cref="DairyCowItemsChangeDataDto"/></param>
        /// <param name="validateRequiredItems">When true, return a bad request if any item is flagged as required and not included in the herdItemValuesDto</param>
		/// <param name="ignoreUndefinedItems">When true, remove any itemValues in the herdItemValuesDto that don't have a corresponding itemDefinition</param>
        public async Task<RestResult<bool>> SetItemsAsync(ulong dairyId, List<DairyCowItemsChangeDataDto> dairyCowsItemChangesDto, bool validateRequiredItems = true, bool ignoreUndefinedItems = false)
        {
            var result = await _restClient.PutAsync<bool>($"herd/{dairyId}/cows/items?validateRequiredItems={validateRequiredItems}&ignoreUndefinedItems={ignoreUndefinedItems}", dairyCowsItemChangesDto);
            return result;
        }

        /// <summary>
        /// Sends the list of standard item numbers as the body of a DELETE, so the rest client must
        /// support bodies on DELETE requests.
        /// </summary>
        public async Task<RestResult<bool>> RemoveHerdStoredItemsAsync(ulong dairyId, List<StandardItemNumber> standardItemNumbers)
        {
            var result = await _restClient.DeleteAsync<bool>($"herd/{dairyId}/cows/items/standard", standardItemNumbers);
            return result;
        }

        /// <summary>
        /// Returns every lactation's value for one item number of one cow, not only the current
        /// lactation.
        /// </summary>
        public async Task<RestResult<CollectionDto<LactationItemDto>>> GetAllLactationItemValuesAsync(ulong dairyId,
            ulong dairyCowId, int itemNumber)
        {
            var items =
                await _restClient.GetAsync<CollectionDto<LactationItemDto>>($"herd/{dairyId}/cows/{dairyCowId}/items/{itemNumber}");
            return items;
        }
    }
}
