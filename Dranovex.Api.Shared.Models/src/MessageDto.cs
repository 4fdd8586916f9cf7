/*
 * Wraps a single message text, which the constructor sets.
 */
namespace Dranovex.Api.Shared.Models
{
    public class MessageDto
    {
        public MessageDto(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
    }
}
