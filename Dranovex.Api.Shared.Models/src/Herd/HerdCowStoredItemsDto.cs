namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System.Collections.Generic;
    using Dranovex.Models;
    using Dranovex.Models.Herd;

    /// <summary>
    /// Item definitions together with one page of a cow's stored item values.
    /// </summary>
    public class HerdCowStoredItemsDto
    {
        /// <summary>
        /// Gets or sets the item definitions.
        /// </summary>
        /// <value>The item definitions.</value>
        public IList<CowItemDefinitionDto> ItemDefinitions { get; set; }

        /// <summary>
        /// Gets or sets the cow stored items.
        /// </summary>
        /// <value>The cow stored items.</value>
        public PaginatedResult<SelectStoredItemsDto> CowStoredItems { get; set; }

    }
}
