/*
 * Single Refit call that POSTs a feedback message DTO as JSON to /feedbackmessages, with a bool
 * result.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models.Messages;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IFeedbackMessagesClient
    {
        [Post("/feedbackmessages")]
        Task<RestResult<bool>> PostFeedbackMessageAsync([Body] FeedbackMessageDto feedbackMessageDto);
    }
}
