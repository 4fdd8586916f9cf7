using System;

namespace Dranovex.Api.Shared.Models.Parlor
{
    /// <summary>
    /// Stored form of a rotary shift summary. It adds the identity and timestamps to the upsert
    /// fields it inherits.
    /// </summary>
    public class RotaryParlorMilkingSummaryDto : RotaryParlorMilkingSummaryUpsertDto
    {
        /// <summary>
        /// Id
        /// </summary>
        public ulong Id { get; set; }

        /// <summary>
        /// The date this data was created.
        /// </summary>
        public DateTimeOffset CreatedAt { get; set; }

        /// <summary>
        /// The date this data was last updated.
        /// </summary>
        public DateTimeOffset? UpdatedAt { get; set; }
    }
}
