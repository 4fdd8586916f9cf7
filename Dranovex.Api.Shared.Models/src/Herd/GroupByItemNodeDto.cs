namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System.Collections.Generic;

    /// <summary>
    /// Group by item node data transfer object.
    /// </summary>
    public class GroupByItemNodeDto : SumNodeDto
    {
        /// <summary>
        /// Gets or sets the group by item.
        /// </summary>
        /// <value>The group by item.</value>
        public SumItemReferenceDto GroupByItem { get; set; }

        /// <summary>
        /// Gets or sets the group by values.
        /// </summary>
        /// <value>The group by values.</value>
        public IDictionary<object, SumNodeDto> GroupByValues { get; set; }
    }
}
