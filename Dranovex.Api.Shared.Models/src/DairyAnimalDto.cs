/*
 * Carries a flat snapshot of one dairy animal's identity, status, dates and counters, with no
 * behavior of its own. Dates are nullable and stay empty when unknown, while the day counts are
 * plain integers that read zero when unset, so a zero cannot be told apart from a missing value.
 */
using System;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models
{
    public class DairyAnimalDto : ICowIdentityDto
    {
        public ulong Id { get; set; }
        public DateTimeOffset? AbortionDate { get; set; }
        /// <summary>
        /// Age is free text kept next to AgeInDays; nothing here keeps the two in step.
        /// </summary>
        public string Age { get; set; }
        public int AgeInDays { get; set; }
        public AnimalType AnimalType { get; set; }
        public DateTimeOffset? ArchiveDate { get; set; }
        public DateTimeOffset? BeefWithdrawalDate { get; set; }
        public DateTimeOffset? BirthDate { get; set; }
        public string Breed { get; set; } // corresponds to more than species (aka Jersey)
        public DateTimeOffset? BullPenDate { get; set; }
        public DateTimeOffset? ConceptionDate { get; set; }
        public int? ControlNumber { get; set; }
        public string CowName { get; set; }
        /// <summary>
        /// CowNumber and DisplayCowNumber are separate values, the latter a string.
        /// </summary>
        public int CowNumber { get; set; }
        public int DaysInMilk { get; set; }
        public int DaysCarriedCalf { get; set; }
        public int DaysOpen { get; set; }
        public int DaysOnFarm { get; set; }
        public int DaysSinceLastHeat { get; set; }
        public string DisplayCowNumber { get; set; }
        /// <summary>
        /// Each code field travels with its own description text, which this class does not check
        /// against the code.
        /// </summary>
        public int DisposalCode { get; set; }
        public string DisposalCodeDescription { get; set; }
        public DateTimeOffset? DryDate { get; set; }
        public string ElectronicId { get; set; }
        public DateTimeOffset? EnrollmentDate { get; set; }
        public DateTimeOffset? FreshDate { get; set; }
        /// <summary>
        /// The withholding flags and the matching withdrawal dates are set independently.
        /// </summary>
        public bool HasBeefWitholding { get; set; }
        public bool HasMilkWitholding { get; set; }
        public DateTimeOffset? HeatDate { get; set; }
        public DairyCowHerdStatus HerdStatus { get; set; }
        public DateTimeOffset? HospitalDate { get; set; }
        public string IsoId { get; set; }
        public bool IsMale { get; set; }
        /// <summary>
        /// Lactation and the other byte fields are limited to 0 through 255.
        /// </summary>
        public byte Lactation { get; set; }
        public DateTimeOffset? LastTreatmentDate { get; set; }
        public DateTimeOffset? MilkWithdrawalDate { get; set; }
        /// <summary>
        /// PenId and PenNumber are distinct values: a ulong key and a ushort number.
        /// </summary>
        public ulong PenId { get; set; }
        public ushort PenNumber { get; set; }
        public DateTimeOffset? PregOpenDate { get; set; }
        public DateTimeOffset? ProjectedCalvingDate { get; set; }
        public DateTimeOffset? RecheckDate { get; set; }
        public byte ReproductionCode { get; set; }
        public string ReproductionStatus { get; set; }
        public SpeciesType SpeciesType { get; set; }
        public byte TimesBred { get; set; }
        public byte VetCode { get; set; }
        public string VetCodeDescription { get; set; }
        public DateTimeOffset? LastBredDate { get; set; }
        public string VisibleId { get; set; }
        /// <summary>
        /// Sire references are reference types and may be null.
        /// </summary>
        public SireDto BreedingSire { get; set; }
        public DateTimeOffset? AbortionDeterminationDate { get; set; }
        public int DaysCarriedCalfAtPregCheck { get; set; }
        public int PreviousTimesBred { get; set; }
        public SireDto PreviousSireConception { get; set; }
    }
}
