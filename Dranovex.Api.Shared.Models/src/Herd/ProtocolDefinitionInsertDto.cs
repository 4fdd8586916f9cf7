/*
 * Body for creating a protocol definition. Unlike the full definition, it has no destination pen,
 * display order or IsOptional flag.
 */
using Dranovex.Models.Herd;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ProtocolDefinitionInsertDto : BaseProtocolDefinition
    {
        [Required]
        public int ProtocolNumber { get; set; }

        /// <summary>
        /// AllowEmptyStrings = false makes validation reject a null, empty or whitespace-only name.
        /// </summary>
        [Required(AllowEmptyStrings = false)]
        public string Name { get; set; }
        [Required]
        public int EventCode { get; set; }

        public OvSynchType? OvSynchType { get; set; }
        public IList<ProtocolDetailsDefinitionDto> Details { get; set; }
        public IList<ConstraintDefinitionDto> Constraints { get; set; }
        public IList<int> SecondaryEventCodes { get; set; }
        public EventCodeDefinitionDto EventCodeDefinition { get; set; }
    }
}
