/*
 * Gives the update shape for a vet code, adding name, description, value, enabled flag and
 * constraints to BaseEventCodesDefinitionDto, with no validation attributes.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class VetCodeDefinitionUpdateDto : BaseEventCodesDefinitionDto
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public int Value { get; set; }

        public bool IsEnabled { get; set; }

        public IList<ConstraintDefinitionDto> Constraints { get; set; }
    }
}
