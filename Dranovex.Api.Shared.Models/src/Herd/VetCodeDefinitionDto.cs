/*
 * Defines a vet code by its code, value, name, description, enabled flag, constraints and linked
 * event codes. The data annotations reject a null, empty or whitespace-only Name or Description.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class VetCodeDefinitionDto
    {
        [Required]
        public int VetCode { get; set; }

        [Required(AllowEmptyStrings = false)]
        public string Name { get; set; }

        [Required(AllowEmptyStrings = false)]
        public string Description { get; set; }

        [Required]
        public int Value { get; set; }

        public bool IsEnabled { get; set; }
        
        public IList<ConstraintDefinitionDto> Constraints { get; set; }
        
        public int[] EventCodes { get; set; }
    }
}
