/*
 * Holds integer event counts for one indexed group of animals: total animals, sold, died,
 * do-not-breed-again and abort counts, and counts for eight health conditions.
 */
using System;
using Dranovex.Api.Shared.Extensions;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowProductiveLifeEventsSummaryDto
    {
        public int Index { get; set; }
        public int TotalAnimals { get; set; }
        public int AbortCount { get; set; }
        public int DoNotBredAgainCount { get; set; }
        public int SoldCount { get; set; }
        public int DiedCount { get; set; }
        public int MastitisCount { get; set; }
        public int RetainedPlacentaCount { get; set; }
        public int CysticCount { get; set; }
        public int DisplacedAbomasumCount { get; set; }
        public int KetosisCount { get; set; }
        public int MetritisCount { get; set; }
        public int LameCount { get; set; }
        public int MilkFeverCount { get; set; }

        /// <summary>
        /// TotalEventsCount is set on its own, and nothing here sums the other counts into it.
        /// </summary>
        public int TotalEventsCount { get; set; }
    }
}
