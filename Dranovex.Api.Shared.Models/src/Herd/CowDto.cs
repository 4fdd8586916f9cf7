/*
 * Gives a flat view of one cow of a dairy: identity numbers and IDs, event dates, day counts,
 * lactation totals, codes, sires, pen and status flags. It implements IHydratedItemValues and
 * IEntity and holds only settable properties. Each value is therefore whatever the filling code
 * computed, and nothing here keeps related fields such as Age and AgeInDays in step.
 */
using System;
using Dranovex.Api.Shared.Extensions;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Herd;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowDto : IHydratedItemValues, IEntity
    {
        public ulong Id { get; set; }
        public ulong DairyId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public AnimalType AnimalType { get; set; }
        public string Age { get; set; }
        public int AgeInDays { get; set; }
        /// <summary>
        /// Each date of this kind is nullable, so a missing date is null and not DateTimeOffset's
        /// default.
        /// </summary>
        public DateTimeOffset? AbortionDate { get; set; }
        public DateTimeOffset? ArchiveDate { get; set; }
        public DateTimeOffset? BeefWithdrawalDate { get; set; }
        public DateTimeOffset? BirthDate { get; set; }
        public string Breed { get; set; }
        public SireDto BreedingSire { get; set; }
        public DateTimeOffset? BullPenDate { get; set; }
        public DateTimeOffset? ConceptionDate { get; set; }
        public SireDto ConceptionSire { get; set; }
        public int? ControlNumber { get; set; }
        public string CowName { get; set; }
        public int CowNumber { get; set; }
        public string DisplayCowNumber { get; set; }
        public int DaysCarriedCalf { get; set; }
        public int DaysDry { get; set; }
        public int DaysInMilk { get; set; }
        public int DaysOpen { get; set; }
        public int DaysSinceLastHeat { get; set; }
        /// <summary>
        /// DisposalCode, ReproductionCode, VetCode and TimesBred are bytes, so each holds 0 to 255.
        /// </summary>
        public byte DisposalCode { get; set; }
        public DateTimeOffset? DryDate { get; set; }
        public int DamNumber { get; set; }
        public string DamBreed { get; set; }
        public string DamName { get; set; }
        public string DamRegistrationId { get; set; }
        public string ElectronicId { get; set; }
        public DateTimeOffset? EnrollmentDate { get; set; }
        public DateTimeOffset? FreshDate { get; set; }
        public DateTimeOffset? HeatDate { get; set; }
        public DateTimeOffset? HospitalDate { get; set; }
        public bool IsDeleted { get; set; }
        public string IsoId { get; set; }
        public byte Lactation { get; set; }
        public DateTimeOffset? LastTreatmentDate { get; set; }
        public int MatureEquivalentMilk { get; set; }
        public DateTimeOffset? MilkWithdrawalDate { get; set; }
        /// <summary>
        /// PenNumber and PreviousPenNumber are ushort values from 0 to 65535, and they stay 0 when
        /// unset. Pen carries the pen summary as an object that may be null.
        /// </summary>
        public ushort PenNumber { get; set; }
        public DateTimeOffset? PregOpenDate { get; set; }
        public DateTimeOffset? PreviousConceptionDate { get; set; }
        public ushort PreviousPenNumber { get; set; }
        public DateTimeOffset? ProjectedCalving { get; set; }
        public DateTimeOffset? RecheckDate { get; set; }
        public ushort RelativeValue { get; set; }
        /// <summary>
        /// This is held as a raw byte here, unlike the nullable ReproductionCode enum that
        /// CowChangeDataDto uses.
        /// </summary>
        public byte ReproductionCode { get; set; }
        /// <summary>
        /// Sire sits beside BreedingSire and ConceptionSire as a third, separate SireDto reference,
        /// and each of the three may be null.
        /// </summary>
        public SireDto Sire { get; set; }
        public byte TimesBred { get; set; }
        /// <summary>
        /// The lactation totals are ints rather than decimals, so they arrive as whole numbers.
        /// </summary>
        public int TotalFat { get; set; }
        public int TotalMilk { get; set; }
        public int TotalProtein { get; set; }
        public ushort TotalSickDays { get; set; }
        public byte VetCode { get; set; }
        public bool IsMale { get; set; }
        public bool IsAlive { get; set; }
        public PenSummaryDto Pen { get; set; }
        public DateTimeOffset? SoldDate { get; set; }
        public DateTimeOffset? DeathDate { get; set; }
        public int HerdStatus { get; set; }
        /// <summary>
        /// These are plain booleans set independently of MilkWithdrawalDate and BeefWithdrawalDate.
        /// Nothing here derives one from the other.
        /// </summary>
        public bool HasMilkWitholding { get; set; }
        public bool HasBeefWitholding { get; set; }
        public string Note { get; set; }
        public SpeciesType SpeciesType { get; set; }
        public string ProfilePictureUrl { get; set; }
        public ulong? SourceFarmId { get; set; }
        public string VisibleId { get; set; }
    }
}
