/*
 * Gathers what enrollment needs about one animal: identity numbers, birth and enrollment dates,
 * breed, sire and conception sire, dam, three offspring slots, pen, lactation and herd status. It
 * implements IEntity, so code that handles entities by Id can take it.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyCowForAnimalEnrollmentDto : Dranovex.Models.Interfaces.IEntity
    {
        public ulong Id { get; set; }
        public int CowNumber { get; set; }
        public string CowName { get; set; }
        public string IsoId { get; set; }
        public string ElectronicId { get; set; }
        public DateTimeOffset? BirthDate { get; set; }
        public DateTimeOffset? EnrollmentDate { get; set; }
        public string Breed { get; set; }
        public SireDto ConceptionSire { get; set; }
        public SireDto Sire { get; set; }
        public int DamNumber { get; set; }
        public string RecentOffspring { get; set; }
        public string PreviousOffspring { get; set; }
        public string OldestOffspring { get; set; }
        public byte ReproductionCode { get; set; }
        public string DamRegistrationId { get; set; }
        /// <summary>
        /// HerdStatus is a plain int here, while DairyCowIdentityDto uses the DairyCowHerdStatus
        /// enum, so mapping between the two needs a cast.
        /// </summary>
        public int HerdStatus { get; set; }
        public SpeciesType SpeciesType { get; set; }
        public bool IsMale { get; set; }
        public ushort PenNumber { get; set; }
        public byte Lactation { get; set; }
    }
}
