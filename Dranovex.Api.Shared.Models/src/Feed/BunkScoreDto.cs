/*
 * Groups one feed pen with its lists of feedings and feed changes.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Feed
{
    public class BunkScoreDto
    {
        public FeedPenDto FeedPen { get; set; }

        public IList<FeedingDto> Feedings { get; set; }

        public IList<FeedChangeDto> FeedChanges { get; set; }
    }
}
