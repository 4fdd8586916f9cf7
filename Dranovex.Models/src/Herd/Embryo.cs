/*
 * Carries one embryo's data: a numeric id, donor and sire each as a name with an optional numeric
 * id, breed, integer codes for grade, stage, storage and recovery type, an optional breeding date
 * with its code and description, and a decimal age.
 */
using System;
namespace Dranovex.Models.Herd
{
    public class Embryo
    {
        public ulong Id { get; set; }
        public string Donor { get; set; }
        public ulong? DonorId { get; set; }
        public string Sire { get; set; }
        public ulong? SireId { get; set; }
        public string Breed { get; set; }
        public int Grade { get; set; }
        public int Stage { get; set; }
        public int Storage { get; set; }
        public int RecoveryType { get; set; }
        public DateTimeOffset? BreedingDate { get; set; }
        public string BreedingCode { get; set; }
        public string BreedingCodeDescription { get; set; }
        public decimal EmbryoAge { get; set; }
    }
}
