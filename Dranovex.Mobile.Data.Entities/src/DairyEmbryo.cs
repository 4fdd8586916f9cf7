/*
 * Holds one embryo record for a dairy: donor, sire, recipient and responsible party, grade, stage,
 * storage and recovery values, and the dates it was frozen, transferred and bred.
 */
using System;

namespace Dranovex.Mobile.Data.Entities
{
    public class DairyEmbryo
    {
        public ulong Id { get; set; }

        public ulong DairyId { get; set; }

        public ulong ResponsibleId { get; set; }

        /// <summary>
        /// Kept as raw JSON beside ResponsibleId; unlike CowEvent, no property here deserializes
        /// it, and RecipientJson is handled the same way.
        /// </summary>
        public string ResponsibleJson { get; set; }

        public ulong RecipientId { get; set; }

        public string RecipientJson { get; set; }

        /// <summary>
        /// The donor and the sire are each kept as a string plus a nullable id, so a record can
        /// name one without having an id for it.
        /// </summary>
        public string Donor { get; set; }

        public ulong? DonorId { get; set; }

        public string Sire { get; set; }

        public ulong? SireId { get; set; }

        public string Breed { get; set; }

        public int Grade { get; set; }

        public int Stage { get; set; }

        public int Storage { get; set; }

        public int RecoveryType { get; set; }

        public DateTimeOffset? TransferDate { get; set; }

        public DateTimeOffset? BreedingDate { get; set; }

        public string BreedingCode { get; set; }

        public ulong? DairyCowId { get; set; }

        public bool IsDeleted { get; set; }

        public decimal EmbryoAge { get; set; }

        public string Cane { get; set; }

        public DateTimeOffset? FrozenDate { get; set; }

        public string FreezeMethodJson { get; set; }

        public int? Straw { get; set; }
    }
}
