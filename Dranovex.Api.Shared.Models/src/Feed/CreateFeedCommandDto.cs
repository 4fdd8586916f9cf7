/*
 * Requests a feed command by carrying only its command type.
 */
using Dranovex.Models.Feed;

namespace Dranovex.Api.Shared.Models.Feed
{
    public class CreateFeedCommandDto
    {
        public FeedCommandType CommandType { get; set; }
    }
}
