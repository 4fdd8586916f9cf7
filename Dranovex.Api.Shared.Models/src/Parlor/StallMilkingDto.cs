using System;

namespace Dranovex.Api.Shared.Models.Parlor
{
    /// <summary>
    /// Data transfer object for <see cref="Models.Parlor.StallMilking"/>.
    /// </summary>
    public class StallMilkingDto : StallMilkingCreateDto
    {
        /// <summary>
        /// The Id of the stall milking
        /// </summary>
        public ulong Id { get; set; }

        /// <summary>
        /// The parlor identifier of the rotary
        /// </summary>
        public ulong ParlorId { get; set; }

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
