/*
 * Partial update payload for one dairy cow. Nearly every field is a nullable value type or a
 * reference, so any of them can be left null. It spans identity, pen and reproduction status,
 * breeding, health and withdrawal dates with their previous-value counterparts, dam and calf
 * details, production totals, breed, temporary codes, origin farm and sire.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyCowPatchDto
    {
        public string CowName { get; set; }
        public int? CowNumber { get; set; }
        /// <summary>
        /// Sits beside CowNumber, so one request can carry both the prior number and the new one.
        /// </summary>
        public int? OldCowNumber { get; set; }
        public ulong? OnPremiseId { get; set; }
        public string IsoId { get; set; }
        public string ElectronicId { get; set; }
        public ushort? PenNumber { get; set; }
        /// <summary>
        /// Uses the ReproductionCode enum, whereas DairyAnimalSummaryDto stores the same idea as a
        /// byte.
        /// </summary>
        public ReproductionCode? ReproductionCode { get; set; }
        public DateTimeOffset? BirthDate { get; set; }
        public DateTimeOffset? EnrollmentDate { get; set; }
        public DateTimeOffset? FreshDate { get; set; }
        public DateTimeOffset? PreviousFreshDate { get; set; }
        public DateTimeOffset? OpenDate { get; set; }
        public DateTimeOffset? HeatDate { get; set; }
        public DateTimeOffset? BullPenDate { get; set; }
        public DateTimeOffset? ConceptionDate { get; set; }
        public DateTimeOffset? PreviousConceptionDate { get; set; }
        public DateTimeOffset? DryDate { get; set; }
        public DateTimeOffset? PreviousDryDate { get; set; }
        public DateTimeOffset? AbortionDate { get; set; }
        public DateTimeOffset? AbortionDeterminationDate { get; set; }
        public DateTimeOffset? ArchiveDate { get; set; }
        public DateTimeOffset? MilkWithdrawalDate { get; set; }
        public DateTimeOffset? BeefWithdrawalDate { get; set; }
        public DateTimeOffset? VetCheckDate { get; set; }
        public int? VetCode { get; set; }
        public int? PreviousVetCode { get; set; }
        public int? DisposalCode { get; set; }
        public int? DhiaStatus { get; set; }
        public int? DhiaNumber { get; set; }
        public int? PermanentString { get; set; }
        public int? TimesBred { get; set; }
        public int? PreviousTimesBred { get; set; }
        public int? EmbryoTransferDamNumber { get; set; }
        public int? DamNumber { get; set; }
        public string DamIsoId { get; set; }
        public string DamName { get; set; }
        /// <summary>
        /// When DataAnnotations validation runs, a DamBreed longer than four characters fails; null
        /// passes because MaxLength ignores null.
        /// </summary>
        [MaxLength(4)]
        public string DamBreed { get; set; }
        public int? CalfNumber1 { get; set; }
        public int? CalfNumber2 { get; set; }
        public int? CalfNumber3 { get; set; }
        public int? TotalMilkProduction { get; set; }
        public int? TotalFatProduction { get; set; }
        public int? TotalProteinProduction { get; set; }
        /// <summary>
        /// The only decimal among the measures, so fractional weights fit.
        /// </summary>
        public decimal? CowWeight { get; set; }
        /// <summary>
        /// Same four-character limit as DamBreed.
        /// </summary>
        [MaxLength(4)]
        public string Breed { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// Limited to one character under validation; null passes.
        /// </summary>
        [MaxLength(1)]
        public string TemporaryCharacter { get; set; }
        public byte? TemporaryCode1 { get; set; }
        public ushort? TemporaryCode2 { get; set; }
        public DateTimeOffset? TemporaryDate { get; set; }
        public bool? IsMale { get; set; }
        public SpeciesType? SpeciesType { get; set; }
        public DairyCowHerdStatus? HerdStatus { get; set; }
        public string SourceFarmName { get; set; }
        public ushort? SourceFarmNumber { get; set; }
        public SireDto Sire { get; set; }
    }
}
