/*
 * Adds the matching worklist cows to a counted combo report result and keeps all of its count
 * fields.
 */
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Api.Shared.Extensions;
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ComboReportListDto : ComboReportCountDto
    {
        public IList<WorklistCowDto> DairyCows { get; set; }
    }
}
