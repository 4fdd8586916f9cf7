/*
 * One weight reading with how it was captured and when; ProductInventoryTransactionDto uses it for
 * the start and end weights.
 */
using System;
using Dranovex.Models.Feed;

namespace Dranovex.Api.Shared.Models.Feed {
    public class WeightCaptureDto {
        public decimal Weight { get; set; }
        public WeightCaptureType WeightMethod { get; set; }
        public DateTimeOffset WeighedAt { get; set; }
    }
}
