/*
 * Carries the full identity and status of one dairy cow: its numbers and names, pen, lactation,
 * reproduction and herd status, key dates, species, sex, source farm, owning dairy and zone, and
 * its archive and delete flags.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyCowIdentityDto
    {
        public ulong DairyCowId { get; set; }
        /// <summary>
        /// Nullable and separate from DairyCowId, so a cow can be described without this id.
        /// </summary>
        public ulong? OnPremiseId { get; set; }

        public int CowNumber { get; set; }
        /// <summary>
        /// A string kept beside the numeric CowNumber, so the shown text does not have to match the
        /// int.
        /// </summary>
        public string DisplayCowNumber { get; set; }

        public string CowName { get; set; }
        public ushort PenNumber { get; set; }

        public string IsoId { get; set; }
        public byte CurrentLactation { get; set; }
        public byte ReproductionCode { get; set; }

        public DairyCowHerdStatus HerdStatus { get; set; }

        public DateTimeOffset? BirthDate { get; set; }
        public DateTimeOffset? ArchiveDate { get; set; }

        public DateTimeOffset? FreshDate { get; set; }

        /// <summary>
        /// SpeciesType is an int here, unlike the SpeciesType enum used by the patch and enrollment
        /// DTOs.
        /// </summary>
        public int SpeciesType { get; set; }
        public string Breed { get; set; }

        public bool IsMale { get; set; }
        public bool IsDeleted { get; set; }

        public ulong? SourceFarmId { get; set; }
        public ushort SourceFarmNumber { get; set; }

        public AnimalType AnimalType { get; set; }

        public int AgeInDays { get; set; }

        public ulong DairyId { get; set; }
        public ulong ZoneId { get; set; }
        public ulong? DrpcId { get; set; }
        public int? ControlNumber { get; set; }

        public string VisibleId { get; set; }
        public string ElectronicId { get; set; }

        public string RegisteredName { get; set; }
        public DateTimeOffset? EnrollmentDate { get; set; }
        public byte? DisposalCode { get; set; }

        /// <summary>
        /// Sits beside the nullable ArchiveDate; nothing in this class keeps the two in step.
        /// </summary>
        public bool IsArchived { get; set; }
    }
}
