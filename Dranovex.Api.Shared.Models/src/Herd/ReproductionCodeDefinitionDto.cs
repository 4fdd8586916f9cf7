/*
 * Defines a reproduction code and its description; the description must not be null, empty or
 * whitespace.
 */
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ReproductionCodeDefinitionDto
    {
        [Required]
        public int ReproductionCode { get; set; }

        [Required(AllowEmptyStrings = false)]
        public string Description { get; set; }
    }
}
