/*
 * Extends the diagnosis event details with the list of quarters affected by mastitis.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class MastitisEventDetailsDto : DiagnosisEventDetailsDto
    {
        public IList<StandardQuarter> AffectedQuarters { get; set; }
    }
}
