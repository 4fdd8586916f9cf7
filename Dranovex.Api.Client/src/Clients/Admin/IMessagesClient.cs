using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Client.Clients.Admin
{
    /// <summary>
    /// Message API client, calls Dranovex api via REST.
    /// </summary>
    public interface IMessagesClient
    {   
        /// <summary>
        /// Creates a new message in the system.
        /// </summary>
        /// <param name="message">The message object to create.</param>
        /// <returns>The created message details.</returns>
        [Post("/messages")]
        Task<RestResult<MessagesDto>> CreateAsync([Body(BodySerializationMethod.Serialized)]MessagesCreateDto message);

        /// <summary>
        /// Creates a new message in the system from an integration.
        /// </summary>
        /// <param name="message">The integration message object to create.</param>
        /// <returns>The created message details.</returns>
        [Post("/messages/integration")]
        Task<RestResult<MessagesDto>> CreateMessageFromIntegrationAsync([Body(BodySerializationMethod.Serialized)] OutgoingIntegrationMessageDto message);

        /// <summary>
        /// Updates an existing message in the system.
        /// </summary>
        /// <param name="id">The ID of the message to update.</param>
        /// <param name="message">The updated message object.</param>
        /// <returns>The updated message details.</returns>
        [Put("/messages/{id}")]
        Task<RestResult<MessagesDto>> UpdateAsync(ulong id, [Body(BodySerializationMethod.Serialized)]MessagesUpdateDto message);

        /// <summary>
        /// Deletes a message from the system.
        /// </summary>
        /// <param name="id">The ID of the message to delete.</param>
        /// <returns>True if the deletion was successful.</returns>
        [Delete("/messages/{id}")]
        Task<RestResult<bool>> DeleteAsync(ulong id);

        /// <summary>
        /// Retrieves a paginated list of messages based on the provided query parameters.
        /// </summary>
        /// <param name="queryDto">The query parameters for filtering, sorting, and paging.</param>
        /// <returns>A paginated list of messages.</returns>
        [Get("/messages")]
        Task<RestResult<QueryResultDto<MessagesDto>>> GetMessagesAsync([Query(CollectionFormat.Multi)] QueryDto queryDto);

        /// <summary>
        /// Retrieves details for a specific message.
        /// </summary>
        /// <param name="id">The ID of the message to retrieve.</param>
        /// <returns>The requested message details.</returns>
        [Get("/messages/{id}")]
        Task<RestResult<MessagesDto>> GetAsync(ulong id);    
    }
}
