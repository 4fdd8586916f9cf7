/*
 * Holds one day's milk for a cow: an optional date, a decimal Total and the list of individual
 * milk weights.
 */
using Dranovex.Api.Shared.Extensions;
using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowDailyMilkDto
    {
        public DateTimeOffset? Date { get; set; }
        public decimal Total { get; set; }
        public IList<CowMilkWeightDto> MilkWeights { get; set; }
    }
}
