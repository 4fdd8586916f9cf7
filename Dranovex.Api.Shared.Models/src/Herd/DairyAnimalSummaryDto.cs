/*
 * Holds a compact summary of one dairy animal: identity, parentage, lactation and reproduction
 * state. It implements ICowIdentityDto, so code written against that contract can take it.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyAnimalSummaryDto : ICowIdentityDto
    {
        public ulong Id { get; set; }
        public int CowNumber { get; set; }
        public string CowName { get; set; }
        public string IsoId { get; set; }
        /// <summary>
        /// Nullable, so a summary can be returned without a birth date.
        /// </summary>
        public DateTimeOffset? BirthDate { get; set; }
        public string Breed { get; set; }
        public bool IsMale { get; set; }
        public string ElectronicId { get; set; }
        public int DamNumber { get; set; }

        public string SireIsoId { get; set; }

        public string TwinCode { get; set; }
        public byte Lactation { get; set; }
        public byte ReproductionCode { get; set; }
    }
}
