/*
 * Pairs a message with whether it has been read.
 */
namespace Dranovex.Api.Shared.Models.Ops {
    public class UserMessageReadStatusDto {
        public MessagesDto Message { get; set; }
        public bool IsRead { get; set; }
    }
}
