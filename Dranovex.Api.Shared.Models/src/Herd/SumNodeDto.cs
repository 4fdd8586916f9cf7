using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    /// <summary>
    /// Node of the sum tree. Depth gives its level, and InitialOrderIndex keeps the original
    /// ordering.
    /// </summary>
    public class SumNodeDto
    {
        public string Name { get; set; }

        public int Depth { get; set; }

        /// <summary>
        /// Has a public setter, so the count can be assigned and deserialized.
        /// </summary>
        public int Count { get; set; }

        public decimal Percentage { get; set; }

        public IList<ItemSumDto> ItemSums { get; set; }

        public object Value { get; set; }

        public int InitialOrderIndex { get; set; }
    }
}
