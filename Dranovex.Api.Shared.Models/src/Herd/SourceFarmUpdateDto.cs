/*
 * Body for updating a source farm. It carries no farm number, and HerdCode is required.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class SourceFarmUpdateDto
    {
        public bool IsEnabled { get; set; }

        public string SourceFarmName { get; set; }

        [Required]
        public string HerdCode { get; set; }
    }
}
