/*
 * Abstract base for animal-create payloads. It gathers identity, pen placement, reproduction state
 * and dates, registry numbers, dam and sire data and species into one flat shape, and its length
 * limits are checked through data annotations.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public abstract class BaseAnimalCreateDto
    {
        /// <summary>
        /// When the model is validated through data annotations, CowName may hold at most 32
        /// characters, and IsoId and ElectronicId below have the same limit.
        /// </summary>
        [MaxLength(32)]
        public string CowName { get; set; }
        public int CowNumber { get; set; }
        public ulong? OnPremiseId { get; set; }
        public ushort? SourceFarmNumber { get; set; }
        [MaxLength(32)]
        public string IsoId { get; set; }
        [MaxLength(32)]
        public string ElectronicId { get; set; }
        
        /// <summary>
        /// This is a non-nullable ushort, so an omitted pen arrives as 0, and a pen number above
        /// 65535 cannot be expressed.
        /// </summary>
        public ushort PenNumber { get; set; }        

        /// <summary>
        /// Byte lactation number in the range 0 to 255, which is 0 when omitted.
        /// </summary>
        public byte Lactation { get; set; }
        public ReproductionCode ReproductionCode { get; set; }
        public DateTimeOffset? EnrollmentDate { get; set; }
        public DateTimeOffset? FreshDate { get; set; }
        public DateTimeOffset? BullPenDate { get; set; }
        public DateTimeOffset? HeatDate { get; set; }
        public DateTimeOffset? ConceptionDate { get; set; }
        public DateTimeOffset? DryDate { get; set; }
        /// <summary>
        /// Breed is capped at 4 characters, which is tighter than the name and id fields.
        /// </summary>
        [MaxLength(4)]
        public string Breed { get; set; }
        public string Note { get; set; }
        
        public int? DhiaStatus { 
            get; 
            set; 
        }
        public int? DhiaNumber { get; set; }

        /// <summary>
        /// The dam is identified here by separate flat fields, not by a nested record.
        /// </summary>
        public int? DamNumber { get; set; }
        public string DamBreed { get; set; }        
        public string DamIsoId { get; set; }
        public string DamName { get; set; }
        public SireDto Sire { get; set; }
        /// <summary>
        /// Three separate sire slots are kept, so the general sire, the breeding sire and the
        /// conception sire can differ for one animal.
        /// </summary>
        public SireDto BreedingSire { get; set; }
        public SireDto ConceptionSire { get; set; }

        public SpeciesType SpeciesType { get; set; }

        public bool IsMale { get; set; }
    }
}
