/*
 * Carries bunk-score settings: a pen count held as a ushort (0 to 65535), an on/off flag, a target
 * quantity and an adjustment method.
 */
using Dranovex.Models.Feed;

namespace Dranovex.Api.Shared.Models.Feed
{
    public class BunkScoreAttributesDto
    {
        public ushort PenCount { get; set; }

        public bool IsEnabled { get; set; }

        public decimal TargetFeedQuantity { get; set; }

        public FeedAdjustmentMethod FeedAdjustmentMethod { get; set; }
    }
}
