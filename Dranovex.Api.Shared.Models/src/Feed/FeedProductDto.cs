/*
 * A product at a dairy, typed by ProductType, with its ingredient type and the
 * FeedProductLocationDto entries for each location linked to it.
 */
using System.Collections.Generic;
using Dranovex.Models.Feed;

namespace Dranovex.Api.Shared.Models.Feed {
    public class FeedProductDto {
        public ulong DairyId { get; set; }
        public ulong ProductId { get; set; }
        public ProductType ProductType { get; set; }
        public string ProductName { get; set; }
        public string IngredientType { get; set; }
        public IList<FeedProductLocationDto> ProductLocations { get; set; }
    }
}
