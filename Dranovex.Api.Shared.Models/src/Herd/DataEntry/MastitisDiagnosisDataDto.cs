/*
 * Adds affected quarters to protocol event data, in the same shape as the culture diagnosis.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class MastitisDiagnosisDataDto : ProtocolEventDataDto
    {
        public IList<StandardQuarter> AffectedQuarters { get; set; }
    }
}
