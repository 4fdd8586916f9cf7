/*
 * Carries test-day query filters: an optional date window and lactation number, an all-lactations
 * flag, and the herd statuses to include.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class TestDaysQueryDto
    {
        public DateTimeOffset? SinceDate { get; set; }
        public DateTimeOffset? UntilDate { get; set; }
        public byte? Lactation { get; set; }

        public bool AllLactations { get; set; }
        public List<DairyCowHerdStatus> Include { get; set; }
    }
}
