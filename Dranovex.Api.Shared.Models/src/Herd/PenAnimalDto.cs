/*
 * Identity and basic state of an animal in a pen, implementing ICowIdentityDto. It holds the ids,
 * name, lactation and reproduction code as bytes, sex and birth date.
 */
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class PenAnimalDto : ICowIdentityDto
    {
        public ulong Id { get; set; }
        public int CowNumber { get; set; }
        public string IsoId { get; set; }
        public string ElectronicId { get; set; }
        public string CowName { get; set; }
        public byte Lactation { get; set; }
        public byte ReproductionCode { get; set; }
        public bool IsMale { get; set; }
        public DateTimeOffset BirthDate { get; set; }
    }
}
