namespace Dranovex.Api.Shared.Models.Herd
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// Item constraints DTO.
    /// </summary>
    public class ItemConstraintsDto
    {
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ItemConstraintsDto"/> is required.
        /// </summary>
        public bool IsRequired { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        public object DefaultValue { get; set; }
    }
}
