/*
 * Defines two plain records for an animal. DairyCowCreate carries the values gathered to register
 * a new animal, including dam and sire details and a flag for whether it was already sent, and
 * DairyCowIdentity carries the identifiers, herd status and source farm of an existing one.
 * Neither has behavior, and some of the same facts use different types in each, so copying between
 * them needs conversion.
 */
using System;

namespace Dranovex.Mobile.Data.Entities
{
    public class DairyCowCreate
    {
        public ulong Id { get; set; }

        public string CowName { get; set; }

        public int CowNumber { get; set; }

        public ulong? OnPremiseId { get; set; }

        public ushort? SourceFarmNumber { get; set; }

        public string IsoId { get; set; }

        public string ElectronicId { get; set; }

        /// <summary>
        /// Stored as a ushort, so pen numbers range from 0 to 65535.
        /// </summary>
        public ushort PenNumber { get; set; }

        public byte Lactation { get; set; }

        /// <summary>
        /// Typed as the ReproductionCode enum here, while DairyCowIdentity keeps the same fact as a
        /// raw byte.
        /// </summary>
        public Models.Herd.ReproductionCode ReproductionCode { get; set; }

        /// <summary>
        /// Not nullable here, unlike BirthDate in DairyCowIdentity, so an unset value is the
        /// default DateTimeOffset rather than null.
        /// </summary>
        public DateTimeOffset BirthDate { get; set; }

        public DateTimeOffset? EnrollmentDate { get; set; }

        public DateTimeOffset? FreshDate { get; set; }

        public DateTimeOffset? ConceptionDate { get; set; }

        public DateTimeOffset? DryDate { get; set; }

        public string Breed { get; set; }

        public string Note { get; set; }

        public int DhiaStatus { get; set; }

        public int DhiaNumber { get; set; }

        public int DamNumber { get; set; }

        public string DamBreed { get; set; }

        public string DamIsoId { get; set; }

        public string DamName { get; set; }

        /// <summary>
        /// Both the Sire object and the separate SireName string are kept, and nothing here links
        /// one to the other.
        /// </summary>
        public Sire Sire { get; set; }

        public string SireName { get; set; }

        public bool IsMale { get; set; }

        public bool AlreadySent { get; set; }

        public DateTimeOffset ShippingDate { get; set; }

        public ulong DairyId { get; set; }
    }

    public class DairyCowIdentity
    {
        public ulong DairyCowId { get; set; }

        public ulong DairyId { get; set; }

        /// <summary>
        /// The nullable SourceFarmId and the SourceFarm object below are separate properties, and
        /// no code here keeps them in step.
        /// </summary>
        public ulong? SourceFarmId { get; set; }

        public ulong ZoneId { get; set; }

        public ulong PenId { get; set; }

        public ulong? OnPremiseId { get; set; }

        public ulong? DrpcId { get; set; }

        public int CowNumber { get; set; }

        public int? ControlNumber { get; set; }

        public string CowName { get; set; }

        public string VisibleId { get; set; }

        public string RegisteredName { get; set; }

        public string IsoId { get; set; }

        public string ElectronicId { get; set; }

        public Models.Herd.DairyCowHerdStatus HerdStatus { get; set; }

        public DateTimeOffset? EnrollmentDate { get; set; }

        public DateTimeOffset? BirthDate { get; set; }

        public DateTimeOffset? ArchiveDate { get; set; }

        public byte ReproductionCode { get; set; }

        public byte? DisposalCode { get; set; }

        public byte CurrentLactation { get; set; }

        public Models.Herd.SpeciesType SpeciesType { get; set; }

        public string Breed { get; set; }

        public bool IsMale { get; set; }

        public bool IsArchived { get; set; }

        public bool IsDeleted { get; set; }

        public SourceFarm SourceFarm { get; set; }
    }
}
