/*
 * Full protocol definition: number, name, main and secondary event codes, destination pen id,
 * display order and an optional OvSynch type. It also lists the definition's details (each with a
 * day number), its constraints, its event code definition and an IsOptional flag.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ProtocolDefinitionDto : BaseProtocolDefinition
    {
        public int ProtocolNumber { get; set; }
        public string Name { get; set; }
        public int EventCode { get; set; }
        public ulong DestinationPenId { get; set; }
        public int DisplayOrder { get; set; }
        public OvSynchType? OvSynchType { get; set; }
        public IList<ProtocolDetailsDefinitionDto> Details { get; set; }
        public IList<ConstraintDefinitionDto> Constraints { get; set; }
        public IList<int> SecondaryEventCodes { get; set; }
        public EventCodeDefinitionDto EventCodeDefinition { get; set; }

        /// <summary>
        /// IsOptional appears here but in neither the insert body nor the update body.
        /// </summary>
        public bool IsOptional { get; set; }
    }
}
