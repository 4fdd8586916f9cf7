/*
 * Describes a change made by a protocol step: the protocol number, the action type, the affected
 * quarters and an optional pen number.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ProtocolChangeDataDto
    {
        public int ProtocolNumber { get; set; }

        public AnimalTaskType ActionType { get; set; }

        public IList<StandardQuarter> Quarters { get; set; }

        public int? PenNumber { get; set; }
    }
}
