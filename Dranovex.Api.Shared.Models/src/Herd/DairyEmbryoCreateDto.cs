/*
 * Input for recording embryos. It names the sire and donor by both text and id, and adds recovery
 * type, breed, breeding and frozen dates, freeze method, stage, grade, cane, straw or vial
 * numbers, storage kind and location.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyEmbryoCreateDto
    {
        public string Sire { get; set; }
        public ulong SireId { get; set; }
        public string Donor { get; set; }
        public ulong DonorId { get; set; }
        public EmbryoRecoveryType RecoveryType { get; set; }
        public string Breed { get; set; }
        public DateTimeOffset? BreedingDate { get; set; }
        public DateTimeOffset? FrozenDate { get; set; }
        /// <summary>
        /// Nullable, unlike Stage and Grade, so an embryo can be created without a freeze method.
        /// </summary>
        public EmbryoFreezeMethod? FreezeMethod { get; set; }
        public EmbryoStage Stage { get; set; }
        public EmbryoGrade Grade { get; set; }
        public string Cane { get; set; }
        public int FromStrawOrVialId { get; set; }
        public int ToStrawOrCount { get; set; } 
        public bool IsStrawStorage { get; set; } 
        public string Location { get; set; }
    }
}
