/*
 * Holds one animal's full record, mostly plain values set from outside, plus two read-only
 * properties recomputed on every read: CowType from Male, CurrentLactation and AgeInDays, and
 * Status from Alive and ReproductionCode. Nothing is cached, so changing any of those inputs at
 * once changes what the derived properties report.
 */
using System;

namespace Dranovex.Mobile.Data.Entities
{
    public class Cow
    {
        public ulong Id { get; set; }

        public string VisualId { get; set; }

        public DateTimeOffset? AbortionDate { get; set; }

        public int AgeInDays { get; set; }

        public bool Alive { get; set; }

        public DateTimeOffset? ArchiveDate { get; set; }

        public DateTimeOffset? SoldDate { get; set; }

        public DateTimeOffset? BeefWithdrawalDate { get; set; }

        public DateTimeOffset? BirthDate { get; set; }

        public string Breed { get; set; }

        public DateTimeOffset? ConceptionDate { get; set; }

        public int CowNumber { get; set; }

        public int CurrentLactation { get; set; }

        public ulong DairyId { get; set; }

        public int DaysCarriedCalf { get; set; }

        public int DaysInMilk { get; set; }

        public int DaysSinceLastHeat { get; set; }

        public int DisposalCode { get; set; }

        public DateTimeOffset? DryDate { get; set; }

        public string ElectronicId { get; set; }

        public DateTimeOffset? EnrollmentDate { get; set; }

        public DateTimeOffset? FreshDate { get; set; }

        public DateTimeOffset? HeatDate { get; set; }

        public bool Male { get; set; }

        public DateTimeOffset? MilkWithdrawalDate { get; set; }

        public string Name { get; set; }

        public DateTimeOffset? ProjectedCalving { get; set; }

        public ReproductionCode ReproductionCode { get; set; }

        public Pen Pen { get; set; }

        /// <summary>
        /// Checks run in order and the first match wins: Male gives Bull whatever the lactation,
        /// then any lactation above zero gives Cow, and only after that does age decide; a female
        /// with lactation 0 aged 89 days is a Calf, and at 90 days a Heifer.
        /// </summary>
        public CowType CowType
        {
            get
            {
                if (Male)
                    return CowType.Bull;
                else if (CurrentLactation > 0)
                    return CowType.Cow;
                else
                    return AgeInDays < 90 ? CowType.Calf : CowType.Heifer;
            }
        }

        public CowStatus Status
        {
            get
            {
                // Alive is tested first, so a dead animal reports Dead even when its
                // ReproductionCode is SoldOrDead; a living animal with that code reports SoldSoon
                // and any other code Healthy. SoldDate is not consulted.
                if (!Alive)
                    return CowStatus.Dead;
                else
                    return ReproductionCode == ReproductionCode.SoldOrDead
                        ? CowStatus.SoldSoon
                        : CowStatus.Healthy;
            }
        }

        public string SourceFarmName { get; set; }

        public int DaysDry { get; set; }

        public string IsoId { get; set; }
    }
}
