/*
 * Declares the calls for the caller's messages, implemented by Refit: marking one or several as
 * read, and listing them with read status.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    public interface IMessagesClient
    {
        /// <summary>
        /// Marks one message by id, with no dairy in the route. MarkAsReadAsync below marks several
        /// and returns the messages.
        /// </summary>
        [Put("/messages/{messageId}/mark-as-read")]
        Task<RestResult<bool>> MarkMessageAsReadAsync(ulong messageId);

        [Put("/messages/mark-as-read")]
        Task<RestResult<CollectionDto<UserMessageDto>>> MarkAsReadAsync(MessagesToMarkAsReadDto messagesToMarkAsReadDto);

        /// <summary>
        /// Paged with PaginatedResult rather than the QueryResultDto other clients use; queryDto is
        /// flattened into the query string.
        /// </summary>
        [Get("/messages")]
        Task<RestResult<PaginatedResult<UserMessageReadStatusDto>>> GetMyMessagesAsync([Query] MyMessagesQueryDto queryDto);
    }
}
