/*
 * Pairs a one-character breeding result code with a description, using the same validation
 * attributes as the breeding code definition types.
 */
using NodaTime.Extensions;
using Dranovex.Api.Shared.Extensions;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class BreedingResultCodeDefinitionDto
    {
        [Required(AllowEmptyStrings = false)]
        public char BreedingResultCode { get; set; }
        [Required(AllowEmptyStrings = false)]
        public string Description { get; set; }
    }
}
