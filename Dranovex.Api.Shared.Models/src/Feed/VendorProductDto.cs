/*
 * Links a vendor to a product by ids and type, and can also carry the full ProductDto.
 */
using System;
using Dranovex.Models.Feed;

namespace Dranovex.Api.Shared.Models.Feed {
    public class VendorProductDto {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public ulong VendorId { get; set; }
        public ulong ProductId { get; set; }
        public ProductType ProductType { get; set; }
        public ProductDto Product { get; set; }
    }
}
