/*
 * Holds a set of changes to one cow: identity, pen, lactation, reproduction code and dates, breed,
 * sex, species and sire.
 */
using Dranovex.Models.Herd;
using Dranovex.Api.Shared.Extensions;
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowChangeDataDto
    {
        /// <summary>
        /// Index is the only non-nullable member. Every other member is nullable or a reference
        /// type, so each can be null when it is not supplied.
        /// </summary>
        public int Index { get; set; }
        public DateTimeOffset? BirthDate { get; set; }
        public string CowName { get; set; }
        public int? CowNumber { get; set; }
        public string IsoId { get; set; }
        public string ElectronicId { get; set; }
        public ushort? PenNumber { get; set; }
        public byte? Lactation { get; set; }
        public ReproductionCode? ReproductionCode { get; set; }
        public DateTimeOffset? FreshDate { get; set; }
        public DateTimeOffset? ConceptionDate { get; set; }
        public DateTimeOffset? DryDate { get; set; }
        public string Breed { get; set; }
        public bool? IsMale { get; set; }
        public SpeciesType? SpeciesType { get; set; }
        public SireChangeDataDto Sire { get; set; }
    }
}
