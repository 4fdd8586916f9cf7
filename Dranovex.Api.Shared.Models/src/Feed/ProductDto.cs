/*
 * Identifies a product at a dairy by id, ProductType and name; VendorProductDto nests it.
 */
using Dranovex.Models.Feed;

namespace Dranovex.Api.Shared.Models.Feed {
    public class ProductDto {
        public ulong DairyId { get; set; }
        public ulong ProductId { get; set; }
        public ProductType ProductType { get; set; }
        public string ProductName { get; set; }
    }
}
