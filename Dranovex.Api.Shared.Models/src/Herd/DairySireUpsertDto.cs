/*
 * Create-or-update input holding the editable sire fields. SireDefault is the only field marked
 * Required, so validation rejects a null or empty value.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairySireUpsertDto
    {
        [Required]
        public string SireDefault { get; set; }

        public string SireName { get; set; }

        public string IsoId { get; set; }

        public ulong? BullId { get; set; }

        public string Breed { get; set; }

        public int StudCode { get; set; }

        public bool IsEnabled { get; set; }

        public string InternationalRegistrationNumber { get; set; }
    }
}
