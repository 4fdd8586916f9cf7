/*
 * A vendor at a dairy with an IsDeleted flag and the VendorProductDto entries that link it to
 * products.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Feed {
    public class VendorDto {
        public ulong Id { get; set; }
        public ulong DairyId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public bool IsDeleted { get; set; }
        public string Name { get; set; }
        public IList<VendorProductDto> VendorProducts { get; set; }
    }
}
