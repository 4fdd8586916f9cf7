/*
 * Declares one asynchronous call that reads a collection of herd inventory summaries for a dairy,
 * filtered by a DairyInventoryQueryDto.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IDairyInventoryClient
    {
        Task<RestResult<CollectionDto<DairyInventorySummaryDto>>> GetHerdInventoriesAsync(ulong dairyId,
            DairyInventoryQueryDto queryDto);
    }
}
