/*
 * Marks user messages as read and pages through the current user's messages. Two path roots are
 * used: messages/{id} for a single message, and my/messages for the user's own list and the older
 * bulk call.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models;

namespace Dranovex.Api.Client.Clients
{
    public class MessagesClient : IMessagesClient
    {
        private const string BaseUri = "messages";
        private const string BaseMyMessagesUri = "my/messages";

        private readonly IRestClient _restClient;

        public MessagesClient(IRestClient restClient)
        {
            _restClient = restClient;
        }
        
        /// <summary>
        /// POST with no body. The response is read as a string, and only its outcome is kept by
        /// turning it into a RestResult&lt;bool&gt;.
        /// </summary>
        public async Task<RestResult<bool>> MarkMessageAsReadAsync(ulong messageId)
        {
            var result = await _restClient.PostAsync<string>($"{BaseUri}/{messageId}/read");

            return result.ToBooleanRestResult();
        }
        
        [System.Obsolete("This endpoint is obsolete, you must now use MarkMessageAsReadAsync")]
        public async Task<RestResult<CollectionDto<UserMessageDto>>> MarkAsReadAsync(MessagesToMarkAsReadDto messagesToMarkAsReadDto)
        {
            var result = await _restClient.PostAsync<CollectionDto<UserMessageDto>>($"{BaseMyMessagesUri}/read", messagesToMarkAsReadDto);

            return result;
        }

        /// <summary>
        /// The query text is appended after a literal '?', so an empty query string still leaves
        /// my/messages? as the path.
        /// </summary>
        public async Task<RestResult<PaginatedResult<UserMessageReadStatusDto>>> GetMyMessagesAsync(MyMessagesQueryDto queryDto)
        {
            var query = $"{BaseMyMessagesUri}?" + queryDto.AsQueryString();

            var result = await _restClient.GetAsync<PaginatedResult<UserMessageReadStatusDto>>(query);
            return result;
        }
    }
}
