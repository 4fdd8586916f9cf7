/*
 * Inserts, updates, reorders and lists a dairy's protocol definitions, each as a single request
 * through the injected IRestClient under dairies/{dairyId}/config. Insert returns the created
 * definition. Update and reorder turn their typed response into a RestResult<bool>.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    public class ProtocolDefinitionClient : IProtocolDefinitionClient
    {
        private const string BaseUri = "dairies";
        private readonly IRestClient _restClient;

        public ProtocolDefinitionClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<ProtocolDefinitionDto>> InsertProtocolDefinitionAsync(
            ulong dairyId, ProtocolDefinitionInsertDto protocolDefinitionDto)
        {
            return await _restClient.PostAsync<ProtocolDefinitionDto>(
                $"{BaseUri}/{dairyId}/config/protocolDefinitions", protocolDefinitionDto);
        }

        /// <summary>
        /// The protocolNumber selects the definition in the path, so protocol 3 on dairy 7 gives
        /// dairies/7/config/protocolDefinitions/3.
        /// </summary>
        public async Task<RestResult<bool>> UpdateProtocolDefinitionAsync(ulong dairyId, ushort protocolNumber,
            ProtocolDefinitionUpdateDto protocolDefinitionUpdateDto)
        {
            var result = await _restClient.PutAsync<ProtocolDefinitionUpdateDto>(
                $"{BaseUri}/{dairyId}/config/protocolDefinitions/{protocolNumber}", protocolDefinitionUpdateDto);

            return result.ToBooleanRestResult();
        }

        /// <summary>
        /// The whole new order is posted as one EntityOrderGroupDto body to
        /// config/protocols/reorder. The list of definitions in the reply is read but only turned
        /// into a bool result.
        /// </summary>
        public async Task<RestResult<bool>> ReorderProtocolDefinitionsAsync(ulong dairyId, EntityOrderGroupDto protocolOrderGroup)
        {
            var result = 
                await _restClient.PostAsync<List<ProtocolDefinitionDto>>($"{BaseUri}/{dairyId}/config/protocols/reorder", protocolOrderGroup);

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<PaginatedResult<ProtocolDefinitionDto>>> GetProtocolDefinitionsAsync(
            ulong dairyId, ProtocolDefinitionsQueryDto query = null)
        {
            // With a null query the URI gets no '?' at all, giving dairies/7/config/protocols.
            // Otherwise the query is cast to BaseQueryDto, and its AsQueryString supplies the text
            // after '?'.
            var queryString = query == null ? string.Empty : $"?{((BaseQueryDto)query).AsQueryString()}";

            return await _restClient.GetAsync<PaginatedResult<ProtocolDefinitionDto>>(
                $"{BaseUri}/{dairyId}/config/protocols{queryString}");
        }
    }
}
