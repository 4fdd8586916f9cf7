/*
 * Mirrors BreedingCodeDefinitionDto member for member, including its validation attributes, so
 * both types keep the same shape only if they are changed together.
 */
using NodaTime.Extensions;
using Dranovex.Api.Shared.Extensions;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class BreedingCodeDefinitionInsertDto
    {
        [Required(AllowEmptyStrings = false)]
        public char BreedingCode { get; set; }
        [Required(AllowEmptyStrings = false)]
        public string Description { get; set; }
    }
}
