namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;

    /// <summary>
    /// String item constraints DTO.
    /// </summary>
    public class StringItemConstraintsDto : ItemConstraintsDto
    {
        /// <summary>
        /// Gets or sets the minimum length of the string.
        /// </summary>
        public int MinimumStringLength { get; set; }

        /// <summary>
        /// Gets or sets the maximum allowed length of the string.
        /// </summary>
        public int MaximumStringLength { get; set; }
    }
}
