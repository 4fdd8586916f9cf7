/*
 * A location at a dairy for one ProductType, listing the ProductLocationDto entries that link
 * products to it.
 */
using System.Collections.Generic;
using Dranovex.Models.Feed;

namespace Dranovex.Api.Shared.Models.Feed {
    public class LocationDto {
        public ulong LocationId { get; set; }
        public string LocationName { get; set; }
        public ulong DairyId { get; set; }
        public ProductType ProductType { get; set; }
        public IList<ProductLocationDto> ProductLocations { get; set; }
    }
}
