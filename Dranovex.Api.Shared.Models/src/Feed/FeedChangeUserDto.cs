/*
 * Minimal user identity, an id and a name, nested inside FeedChangeDto.
 */
namespace Dranovex.Api.Shared.Models.Feed {
    public class FeedChangeUserDto {
        public ulong Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
