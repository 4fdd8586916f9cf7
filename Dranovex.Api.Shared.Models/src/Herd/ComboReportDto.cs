/*
 * Groups the combo report results for one dairy under a title and a creation time. Results may mix
 * count results and list results.
 */
using Dranovex.Api.Shared.Extensions;
using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ComboReportDto
    {
        public ulong DairyId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public string Title { get; set; }
        public IList<IComboReportResultDto> Results { get; set; }
    }
}
