/*
 * Body for updating a protocol definition. It carries no protocol number, but it can change the
 * name, event code, display order, OvSynch type, details, constraints, secondary codes and event
 * code definition.
 */
using Dranovex.Models.Herd;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ProtocolDefinitionUpdateDto : BaseProtocolDefinition
    {
        /// <summary>
        /// Validation rejects a null, empty or whitespace-only name.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Name { get; set; }
        [Required]
        public int EventCode { get; set; }
        public int DisplayOrder { get; set; }
        public OvSynchType? OvSynchType { get; set; }
        public IList<ProtocolDetailsDefinitionDto> Details { get; set; }
        public IList<ConstraintDefinitionDto> Constraints { get; set; }
        public IList<int> SecondaryEventCodes { get; set; }
        public EventCodeDefinitionDto EventCodeDefinition { get; set; }
    }
}
