/*
 * Reads herd inventory summaries for one dairy through the injected rest client, with the filters
 * taken from a query DTO.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Client.Clients
{
    public class DairyInventoryClient : IDairyInventoryClient
    {
        /// <summary>
        /// Protected, so subclasses can reuse the "herd" root and the client.
        /// </summary>
        protected const string BaseUri = "herd";
        protected readonly IRestClient RestClient;

        public DairyInventoryClient(IRestClient restClient)
        {
            this.RestClient = restClient;
        }

        public async Task<RestResult<CollectionDto<DairyInventorySummaryDto>>> GetHerdInventoriesAsync(ulong dairyId, DairyInventoryQueryDto queryDto)
        {
            // queryDto.QueryString is appended after "?". A null queryDto throws
            // NullReferenceException before any request is made.
            return await this.RestClient.GetAsync<CollectionDto<DairyInventorySummaryDto>>($"{BaseUri}/{dairyId}/inventory?{queryDto.QueryString}");
        }
    }
}
