/*
 * Pairs an item type number with its description and its constraints.
 */
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ItemTypeMetadataDto
    {
        public int ItemType { get; set; }
        public string Description { get; set; }
        public ItemConstraintsDto Constraints { get; set; }
    }
}
