/*
 * Body for creating a source farm; HerdCode must be present and not blank, and the number is a
 * ushort.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class SourceFarmCreateDto
    {
        public bool IsEnabled { get; set; }

        public ushort SourceFarmNumber { get; set; }

        public string SourceFarmName { get; set; }

        [Required]
        public string HerdCode { get; set; }
    }
}
