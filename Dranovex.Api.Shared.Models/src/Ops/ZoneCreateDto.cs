/*
 * Input for creating a zone, with optional pens and address.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class ZoneCreateDto {
        [Required]
        public string ZoneName { get; set; }
        [Required]
        public string HerdCode { get; set; }
        [Required]
        public ZoneType ZoneType { get; set; }
        /// <summary>
        /// PremiseId, ZoneNumber, PenIds and Address are not required. ZoneNumber is 0 when it is
        /// not given.
        /// </summary>
        public string PremiseId { get; set; }
        public int ZoneNumber { get; set; }
        public IList<ulong> PenIds { get; set; }
        public AddressDto Address { get; set; }
    }
}
