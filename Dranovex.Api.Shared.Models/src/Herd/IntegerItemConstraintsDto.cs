namespace Dranovex.Api.Shared.Models.Herd
{
    /// <summary>
    /// Integer item constraints DTO.
    /// </summary>
    public class IntegerItemConstraintsDto : ItemConstraintsDto
    {
        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        public int MinimumIntValue { get; set; }

        /// <summary>
        /// Gets or sets the maximum allowed value.
        /// </summary>
        public int MaximumIntValue { get; set; }
    }
}
