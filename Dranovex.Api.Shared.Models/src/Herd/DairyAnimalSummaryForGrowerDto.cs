/*
 * Holds only identity fields, lactation and sex for an animal, plus the optional ToGrowerDate, and
 * implements ICowIdentityDto.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyAnimalSummaryForGrowerDto : ICowIdentityDto
    {
        public ulong Id { get; set; }
        public int CowNumber { get; set; }
        public string ElectronicId { get; set; }
        public string IsoId { get; set; }
        public byte Lactation { get; set; }
        public bool IsMale { get; set; }
        public DateTimeOffset? ToGrowerDate { get; set; }
    }
}
