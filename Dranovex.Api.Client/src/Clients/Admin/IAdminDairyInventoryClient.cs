/*
 * Extends the regular dairy inventory client with one extra query that returns aggregate inventory
 * summaries filtered by an AggregateDairyInventoryQueryDto.
 */
using System.Threading.Tasks;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients.Admin
{
    public interface IAdminDairyInventoryClient: IDairyInventoryClient
    {
        Task<RestResult<CollectionDto<AggregateDairyInventorySummaryDto>>> GetAggregateDairyInventoriesAsync(AggregateDairyInventoryQueryDto queryDto);
    }
}
