/*
 * A cost amount paired with its PriceMethod.
 */
using Dranovex.Models.FeedWatch;

namespace Dranovex.Api.Shared.Models.Feed {
    public class ProductCostDto {
        public decimal Amount { get; set; }
        public PriceMethod PriceMethod { get; set; }
    }
}
