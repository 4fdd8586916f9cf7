/*
 * Returns one stored embryo with its dairy and audit times. The responsible user and the recipient
 * cow appear both as ids and as nested DTOs. It adds donor, sire, breed, storage, transfer and
 * breeding data, plus reservation and delete flags.
 */
using System;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyEmbryoDto
    {
        public ulong Id { get; set; }
        public ulong DairyId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public ulong ResponsibleId { get; set; }
        public MinimalUserIdentityDto Responsible { get; set; }
        public ulong RecipientId { get; set; }
        public DairyCowIdentityDto Recipient { get; set; }
        public string Donor { get; set; }
        public ulong? DonorId { get; set; }
        public string Sire { get; set; }
        public ulong? SireId { get; set; }
        public string Breed { get; set; }
        /// <summary>
        /// Grade, Stage, Storage and RecoveryType are plain ints here, while DairyEmbryoCreateDto
        /// takes Grade, Stage and RecoveryType as enums, so mapping between them needs casts.
        /// </summary>
        public int Grade { get; set; }
        public int Stage { get; set; }
        public int Storage { get; set; }
        public int RecoveryType { get; set; }
        public DateTimeOffset? TransferDate { get; set; }
        public DateTimeOffset? BreedingDate { get; set; }
        public string BreedingCode { get; set; }
        public ulong? DairyCowId { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// A decimal, so the age can be fractional.
        /// </summary>
        public decimal EmbryoAge { get; set; }
        public string Cane {get;set;}
        public DateTimeOffset? FrozenDate { get; set; }
        /// <summary>
        /// Non-nullable here, although DairyEmbryoCreateDto allows a null freeze method.
        /// </summary>
        public EmbryoFreezeMethod FreezeMethod { get; set; }
        public string Location { get; set; }
        public int? Straw { get; set; }
        public bool IsReserved { get; set; }
    }
}
