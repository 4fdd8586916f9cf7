/*
 * Adds affected quarters to protocol event data, matching the mastitis and culture shapes.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class OtherDiagnosisDataDto : ProtocolEventDataDto
    {
        public IList<StandardQuarter> AffectedQuarters { get; set; }
    }
}
