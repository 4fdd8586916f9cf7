/*
 * Posts a feedback message DTO to the feedbackMessages route through the injected REST client. The
 * response body is read as a string and reduced by ToBooleanRestResult, so callers get a bool
 * result rather than the body.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Shared.Models.Messages;

namespace Dranovex.Api.Client.Clients
{
    public class FeedbackMessagesClient : IFeedbackMessagesClient
    {
        private const string BaseUri = "feedbackMessages";
        private readonly IRestClient _restClient;

        public FeedbackMessagesClient(IRestClient restClient) => _restClient = restClient;

        public async Task<RestResult<bool>> PostFeedbackMessageAsync(FeedbackMessageDto feedbackMessageDto)
        {
            var response = await _restClient.PostAsync<string>(BaseUri, feedbackMessageDto);

            return response.ToBooleanRestResult();
        }
    }
}
