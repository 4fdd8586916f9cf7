/*
 * Reports the share of animals missing a recorded sire, maternal grand sire and maternal great
 * grand sire, as decimal percentages.
 */
using NodaTime;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class MissingParentageDto
    {
        public decimal MissingSirePercentage { get; set; }
        public decimal MissingMaternalGrandSirePercentage { get; set; }
        public decimal MissingMaternalGreatGrandSirePercentage { get; set; }
    }
}
