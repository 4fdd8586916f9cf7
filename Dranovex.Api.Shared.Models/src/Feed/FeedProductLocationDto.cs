/*
 * Flattened product-at-location row that repeats the dairy, product and location ids and names and
 * adds its own id, dry-matter percent, as-fed unit cost, an inventory-tracking flag and the
 * ingredient type.
 */
using Dranovex.Models.Feed;

namespace Dranovex.Api.Shared.Models.Feed {
    public class FeedProductLocationDto {
        public ulong LocationId { get; set; }
        public string LocationName { get; set; }
        public ulong DairyId { get; set; }
        public ProductType ProductType { get; set; }
        public ulong ProductId { get; set; }
        public string ProductName { get; set; }
        public ulong FeedProductLocationId { get; set; }
        public decimal DryMatterPercent { get; set; }
        public decimal AsFedUnitCost { get; set; }
        public bool IsTrackingInventory { get; set; }
        public string IngredientType { get; set; }
    }
}
