/*
 * Describes a support vendor. Description is marked Obsolete, so any code that uses it gets a
 * compile warning.
 */
using System;

namespace Dranovex.Api.Shared.Models.Ops {
    public class SupportVendorDto {
        public ulong Id { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        [Obsolete("Use Key & Name instead.")]
        public string Description { get; set; }
    }
}
