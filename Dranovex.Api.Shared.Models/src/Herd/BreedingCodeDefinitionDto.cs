/*
 * Pairs a one-character breeding code with its description. A null, empty or whitespace-only
 * Description fails validation.
 */
using NodaTime.Extensions;
using Dranovex.Api.Shared.Extensions;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class BreedingCodeDefinitionDto
    {
        [Required(AllowEmptyStrings = false)]
        public char BreedingCode { get; set; }
        [Required(AllowEmptyStrings = false)]
        public string Description { get; set; }
    }
}
