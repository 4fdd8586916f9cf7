/*
 * Holds total animals, integer counts for eight conditions from mastitis to displaced abomasum,
 * and an optional Updated time.
 */
using System;
using Dranovex.Api.Shared.Extensions;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowHealthEventsSummaryDto
    {
        public int TotalAnimals { get; set; }
        public int MastitisCount { get; set; }
        public int PneumoniaCount { get; set; }
        public int LamenessCount { get; set; }
        public int MetritisCount { get; set; }
        public int RetainedPlacentaCount { get; set; }
        public int KetosisCount { get; set; }
        public int MilkFeverCount { get; set; }
        public int DisplacedAbomasumCount { get; set; }
        /// <summary>
        /// This is nullable, so a summary with no update time carries null.
        /// </summary>
        public DateTimeOffset? Updated { get; set; }
    }
}
