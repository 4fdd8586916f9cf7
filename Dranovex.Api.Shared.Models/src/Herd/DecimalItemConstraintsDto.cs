namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;

    /// <summary>
    /// Decimal item constraints DTO.
    /// </summary>
    public class DecimalItemConstraintsDto : ItemConstraintsDto
    {
        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        public decimal MinimumDecimalValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum allowed value.
        /// </summary>
        public decimal MaximumDecimalValue { get; set; }
    }
}
