/*
 * Adds the list of affected quarters to protocol event data for a culture diagnosis.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class CultureDiagnosisDataDto : ProtocolEventDataDto
    {
        public IList<StandardQuarter> AffectedQuarters { get; set; }
    }
}
