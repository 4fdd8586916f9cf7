/*
 * Read-only view of stored animal fields on top of the settable id, cow number and lactation of
 * IItemValues.
 */
using System;

namespace Dranovex.Models.Herd
{
    public interface IStoredItemValues : IItemValues
    {
        /// <summary>
        /// Dates are nullable DateTimeOffset values, so each may be absent.
        /// </summary>
        DateTimeOffset? AbortionDate { get; }
        DateTimeOffset? ArchiveDate { get; }
        DateTimeOffset? BeefWithdrawalDate { get; }
        DateTimeOffset? BirthDate { get; }
        string Breed { get; }
        DateTimeOffset? BullPenDate { get; }
        DateTimeOffset? ConceptionDate { get; }
        /// <summary>
        /// CowName is get-only here, while IDairyAnimal declares it with a setter.
        /// </summary>
        string CowName { get; }
        int DamNumber { get; }
        string DamRegistrationId { get; }
        /// <summary>
        /// Code fields are bytes, limited to 0 through 255.
        /// </summary>
        byte DisposalCode { get; }
        DateTimeOffset? DryDate { get; }
        string ElectronicId { get; }
        DateTimeOffset? EnrollmentDate { get; }
        DateTimeOffset? FreshDate { get; }
        DateTimeOffset? HeatDate { get; }
        DateTimeOffset? HospitalDate { get; }
        string IsoId { get; }
        DateTimeOffset? MilkWithdrawalDate { get; }
        DateTimeOffset? LastTreatmentDate { get; }
        /// <summary>
        /// Current and previous pen numbers are ushort, from 0 to 65535.
        /// </summary>
        ushort PenNumber { get; }
        DateTimeOffset? PregOpenDate { get; }
        DateTimeOffset? PreviousConceptionDate { get; }
        ushort PreviousPenNumber { get; }
        DateTimeOffset? RecheckDate { get; }
        byte ReproductionCode { get; }
        byte TimesBred { get; }
        /// <summary>
        /// Lactation totals are int; TotalSickDays is a ushort.
        /// </summary>
        int TotalFat { get; }
        int TotalMilk { get; }
        int TotalProtein { get; }
        ushort TotalSickDays { get; }
        byte VetCode { get; }
        string Note { get; }
    }
}
