namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;

    /// <summary>
    /// Date item constraints DTO.
    /// </summary>
    public class DateItemConstraintsDto : ItemConstraintsDto
    {
        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        public DateTimeOffset MinimumDateValue { get; set; }
    }
}
