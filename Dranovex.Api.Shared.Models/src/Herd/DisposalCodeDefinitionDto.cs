/*
 * Pairs a disposal code with its description. Required on the int code never fails, because an int
 * always has a value.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DisposalCodeDefinitionDto
    {
        [Required]
        public int DisposalCode { get; set; }
        [Required(AllowEmptyStrings = false)]
        public string Description { get; set; }
    }
}
