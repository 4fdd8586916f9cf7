/*
 * Manages protocol templates through the injected IRestClient: create, update, delete, undelete
 * and two kinds of listing. Most calls use the root protocolTemplates path.
 * GetProtocolTemplatesAsync instead reads the templates tied to one dairy under
 * dairies/{dairyId}/protocolTemplates. Delete and undelete return a RestResult<bool>, and the
 * other calls return parsed template DTOs.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models;

namespace Dranovex.Api.Client.Clients.HerdConfiguration
{
    public class ProtocolTemplateClient : IProtocolTemplateClient
    {
        const string BaseUri = "protocolTemplates";
        private readonly IRestClient _restClient;

        public ProtocolTemplateClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<ProtocolTemplateDto>> CreateAsync(ProtocolTemplateDto protocolTemplate)
        {
            return await _restClient.PostAsync<ProtocolTemplateDto>($"{BaseUri}", protocolTemplate);
        }

        /// <summary>
        /// No body is sent, so the template id in the path selects what is deleted.
        /// </summary>
        public async Task<RestResult<bool>> DeleteProtocolTemplateAsync(ulong protocolTemplateId)
        {
            var result = await _restClient.DeleteAsync<bool>($"{BaseUri}/{protocolTemplateId}", null);

            return result.ToBooleanRestResult();
        }

        /// <summary>
        /// Undelete is a POST with a null body to the template's /undelete sub-path.
        /// </summary>
        public async Task<RestResult<bool>> UndeleteProtocolTemplateAsync(ulong protocolTemplateId)
        {
            var result = await _restClient.PostAsync<bool>($"{BaseUri}/{protocolTemplateId}/undelete", null);

            return result.ToBooleanRestResult();
        }

        public async Task<RestResult<PaginatedResult<ProtocolTemplateDto>>> GetProtocolsAsync(
            bool includeDisabled, bool includeDeleted, int protocolType, int pageSize, int page)
        {
            // C# interpolation writes the bool flags as True or False. So page 2, size 50,
            // includeDisabled false, includeDeleted true and type 1 give
            // protocolTemplates?page=2&pageSize=50&includeDisabled=False&includeDeleted=True&protocolType=1.
            return await _restClient.GetAsync<PaginatedResult<ProtocolTemplateDto>>(
                $"{BaseUri}?page={page}&pageSize={pageSize}&includeDisabled={includeDisabled}&includeDeleted={includeDeleted}&protocolType={protocolType}");
        }

        public async Task<RestResult<ProtocolTemplateDto>> GetProtocolTemplateAsync(ulong protocolTemplateId)
        {
            return await _restClient.GetAsync<ProtocolTemplateDto>($"{BaseUri}/{protocolTemplateId}");
        }

        public async Task<RestResult<ProtocolTemplateDto>> UpdateAsync(ProtocolTemplateDto protocolTemplate)
        {
            // The path carries no identifier, and the whole template is sent in the body.
            return await _restClient.PutAsync<ProtocolTemplateDto>($"{BaseUri}", protocolTemplate);
        }

        public async Task<RestResult<CollectionDto<ProtocolTemplateDto>>> GetProtocolTemplatesAsync(
            ulong dairyId)
        {
            return await _restClient.GetAsync<CollectionDto<ProtocolTemplateDto>>(
                $"dairies/{dairyId}/{BaseUri}");
        }
    }
}
