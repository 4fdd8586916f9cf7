/*
 * Declares the HTTP calls for cow items, implemented by Refit. The calls set items on one cow or
 * many, remove stored items from the whole herd by standard item number, and read one item's
 * values across lactations. Every write uses PATCH.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IItemsClient
    {
        /// <summary>
        /// For one cow, the change data travels flattened in the query string rather than in a
        /// body.
        /// </summary>
        [Patch("/dairies/{dairyId}/cows/{dairyCowId}/items")]
        Task<RestResult<bool>> SetItemsAsync(ulong dairyId, ulong dairyCowId,
            [Query(Format = "")] ItemsChangeDataDto changeData);

        /// <summary>
        /// Bulk overload: a list of per-cow changes plus two flags in the query string. By default,
        /// validateRequiredItems is true and ignoreUndefinedItems is false.
        /// </summary>
        [Patch("/dairies/{dairyId}/cows/items")]
        Task<RestResult<bool>> SetItemsAsync(ulong dairyId, List<DairyCowItemsChangeDataDto> dairyCowsItemChangesDto,
            [Query(Format = "")] bool validateRequiredItems = true, [Query(Format = "")] bool ignoreUndefinedItems = false);

        /// <summary>
        /// Removal is a PATCH to items/remove, not a DELETE, and takes standard item numbers rather
        /// than cow ids.
        /// </summary>
        [Patch("/dairies/{dairyId}/cows/items/remove")]
        Task<RestResult<bool>> RemoveHerdStoredItemsAsync(ulong dairyId,
            List<StandardItemNumber> standardItemNumbers);

        /// <summary>
        /// itemNumber is an int path segment, and the result is a collection of LactationItemDto.
        /// </summary>
        [Get("/dairies/{dairyId}/cows/{dairyCowId}/items/{itemNumber}/history")]
        Task<RestResult<CollectionDto<LactationItemDto>>> GetAllLactationItemValuesAsync(ulong dairyId,
            ulong dairyCowId, int itemNumber);
    }
}
