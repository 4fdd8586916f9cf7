/*
 * Holds integer counts for one indexed group: total animals plus counts for pregnancy rate,
 * conception rate, service rate and aborts.
 */
using System;
using Dranovex.Api.Shared.Extensions;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowDaughterPregnancyRateEventsSummaryDto
    {
        public int Index { get; set; }
        public int TotalAnimals { get; set; }
        public int PregnancyRateCount { get; set; }
        public int ConceptionRateCount { get; set; }
        public int ServiceRateCount { get; set; }
        public int AbortCount { get; set; }
    }
}
