/*
 * Extends the dairy inventory client with one admin query that fetches aggregate inventory
 * summaries through the rest client held by the base class.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients.Admin
{
    public class AdminDairyInventoryClient :
        DairyInventoryClient, IAdminDairyInventoryClient
    {

        public AdminDairyInventoryClient(IRestClient restClient) : base(restClient)
        {
        }


        public async Task<RestResult<CollectionDto<AggregateDairyInventorySummaryDto>>> GetAggregateDairyInventoriesAsync(AggregateDairyInventoryQueryDto queryDto)
        {
            // queryDto supplies its own ready-made query string, which goes after the question
            // mark; a null queryDto throws before any request is sent.
            return await RestClient.GetAsync<CollectionDto<AggregateDairyInventorySummaryDto>>(
                $"herd/inventory?{queryDto.QueryString}");
        }
    }
}
