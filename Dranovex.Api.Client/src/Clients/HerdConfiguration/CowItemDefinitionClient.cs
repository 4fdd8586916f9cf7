/*
 * Reads and edits one dairy's cow item definitions through the injected rest client. Reads go to
 * config/items and writes go to config/itemDefinitions. The paged read builds its query string by
 * hand and unwraps the page's items into a plain list. Update and delete read the response as a
 * string and turn it into a boolean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Client.RestClient;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    public class CowItemDefinitionClient : ICowItemDefinitionClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        public CowItemDefinitionClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<IList<CowItemDefinitionDto>>> GetCowItemsConfigAsync(ulong dairyId,
            int[] ids,
            int page, int pageSize, string find)
        {
            // An empty id array returns an OK result with an empty list and sends no request. A
            // null array throws from Any.
            if (!ids.Any())
                return new RestResult<IList<CowItemDefinitionDto>>(System.Net.HttpStatusCode.OK,
                    new List<CowItemDefinitionDto>());
            // The key is repeated for each id. For ids {3, 5}, the join gives "3&ids=5", and the
            // "ids=" prefix in the next line turns it into ids=3&ids=5.
            var joinIds = string.Join("&ids=", ids);
            // A null find is sent as an empty, escaped Find value, so the parameter is always
            // present.
            var queryString = $"{nameof(ids)}={joinIds}&page={page}&pageSize={pageSize}&Find={Uri.EscapeDataString(find ?? string.Empty)}";
            // Only the page's Items are kept, so paging totals are dropped. A null body maps to a
            // null list.
            return (await _restClient.GetAsync<QueryResultDto<CowItemDefinitionDto>>(
                $"{BaseUri}/{dairyId}/config/items?{queryString}")).MapResponseValue(r => r?.Items);
        }

        public async Task<RestResult<CowItemDefinitionDto>> InsertCowItemDefinitionAsync(ulong dairyId,
            CowItemDefinitionUpdateDto cowItemDefinition)
        {
            return await _restClient.PostAsync<CowItemDefinitionDto>(
                $"{BaseUri}/{dairyId}/config/itemDefinitions", cowItemDefinition);
        }

        public async Task<RestResult<bool>> UpdateCowItemDefinitionAsync(ulong dairyId, int itemNumber,
            CowItemDefinitionUpdateDto itemDefinition)
        {
            return (await _restClient.PutAsync<string>(
                $"{BaseUri}/{dairyId}/config/itemDefinitions/{itemNumber}", itemDefinition)).ToBooleanRestResult();
        }
        
        public async Task<RestResult<bool>> DeleteCowItemDefinitionAsync(ulong dairyId, int itemNumber)
        {
            return (await _restClient.DeleteAsync<string>(
                $"{BaseUri}/{dairyId}/config/itemDefinitions/{itemNumber}")).ToBooleanRestResult();
        }
    }
}
