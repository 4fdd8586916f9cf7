/*
 * Wraps the list of per-cow results from a bulk cow insertion.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyCowInsertDataDto
    {
        public List<DairyCowInsertResultDto> DairyCows { get; set; }
    }
}
