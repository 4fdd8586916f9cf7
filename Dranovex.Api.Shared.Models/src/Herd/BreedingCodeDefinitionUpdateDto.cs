/*
 * Carries only a Description, so the code itself is not part of this type. A blank Description
 * fails validation.
 */
using NodaTime.Extensions;
using Dranovex.Api.Shared.Extensions;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class BreedingCodeDefinitionUpdateDto
    {
        [Required(AllowEmptyStrings = false)]
        public string Description { get; set; }
    }
}
