/*
 * Extends diagnosis event details with the list of affected quarters.
 */
using Dranovex.Api.Shared.Extensions;
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CultureEventDetailsDto : DiagnosisEventDetailsDto
    {
        public IList<StandardQuarter> AffectedQuarters { get; set; }
    }
}
