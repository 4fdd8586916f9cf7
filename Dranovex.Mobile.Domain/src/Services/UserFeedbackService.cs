/*
 * Posts user feedback, tagged with dairy, client and version, to the API once the session is
 * confirmed.
 */
using System.Threading.Tasks;
using Dranovex.Api.Client;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Messages;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.Services.RequestHandler;

namespace Dranovex.Mobile.Domain.Services
{
    public class UserFeedbackService : ServiceBase, IUserFeedbackService
    {
        private readonly IMorpheusApiClient _morpheusApiClient;

        public UserFeedbackService(IMorpheusApiClient morpheusApiClient,
                                   MorpheusAuthenticationHelper morpheusAuthenticationHelper,
                                   IRequestHandler requestHandler) : base(morpheusAuthenticationHelper, requestHandler)
        {
            _morpheusApiClient = morpheusApiClient;
        }

        public async Task<bool> PostFeedbackAsync(ulong? dairyId, string client, string version, string content)
        {
            var messageDto = new FeedbackMessageDto
            {
                Context = new FeedbackContextDto { Section = string.Empty, DairyId = dairyId, Client = client, Version = version },
                Content = content
            };

            RestResult<bool> result = null;
            // The post is skipped when the session can't be ensured, which leaves result null. It
            // goes straight to the API client, so no timeout or retry applies.
            if (await EnsureSessionClient())
                result = await _morpheusApiClient.FeedbackMessages.PostFeedbackMessageAsync(messageDto);
            // Returns false both when nothing was sent and when the API reports failure.
            return result != null && result.IsSuccessResult;
        }
    }
}
