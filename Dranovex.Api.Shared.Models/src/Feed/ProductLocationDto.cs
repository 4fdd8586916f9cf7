/*
 * Links one product, by id and type, to one location at a dairy, and repeats both names for
 * display.
 */
using Dranovex.Models.Feed;

namespace Dranovex.Api.Shared.Models.Feed {
    public class ProductLocationDto {
        public ulong DairyId { get; set; }
        public ulong ProductId { get; set; }
        public ProductType ProductType { get; set; }
        public ulong LocationId { get; set; }
        public string ProductName { get; set; }
        public string LocationName { get; set; }
    }
}
