/*
 * Creates, reads, updates, lists and deletes admin messages through the rest client, mapping each
 * operation to an HTTP verb on the messages route. Messages produced from an outgoing integration
 * go to a separate route that does not sit under messages. Results come back as the rest client
 * returns them, except delete, which is converted to a boolean result.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Admin
{
    public class MessagesClient : IMessagesClient
    {
        private const string BaseUri = "messages";
        private const string BaseUriIntegrationMessages = "integrationMessage";

        private readonly IRestClient _restClient;

        public MessagesClient(IRestClient restClient)
        {
            _restClient = restClient;
        }

        public async Task<RestResult<MessagesDto>> CreateAsync(MessagesCreateDto message)
        {
            return await _restClient.PostAsync<MessagesDto>(BaseUri, message);
        }

        public async Task<RestResult<MessagesDto>> CreateMessageFromIntegrationAsync(OutgoingIntegrationMessageDto message)
        {
            // Posts to integrationMessage at the root rather than under messages, so changes to
            // BaseUri do not affect this route.
            return await _restClient.PostAsync<MessagesDto>(BaseUriIntegrationMessages, message);
        }

        public async Task<RestResult<bool>> DeleteAsync(ulong id)
        {
            // The delete body is read as a string and then turned into RestResult<bool>.
            return (await _restClient.DeleteAsync<string>($"{BaseUri}/{id}"))
                .ToBooleanRestResult();
        }

        public async Task<RestResult<MessagesDto>> UpdateAsync(ulong id, MessagesUpdateDto message)
        {
            return await _restClient.PutAsync<MessagesDto>($"{BaseUri}/{id}", message);
        }

        public async Task<RestResult<QueryResultDto<MessagesDto>>> GetMessagesAsync(QueryDto queryDto)
        {
            var queryString = queryDto.AsQueryString();
            return await _restClient.GetAsync<QueryResultDto<MessagesDto>>(
                $"{BaseUri}?{queryString}");
        }

        public async Task<RestResult<MessagesDto>> GetAsync(ulong messageId)
        {
            return await _restClient.GetAsync<MessagesDto>($"{BaseUri}/{messageId}");
        }
    }
}
