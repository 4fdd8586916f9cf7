/*
 * Dashboard column holding widgets; the list starts empty rather than null.
 */
using System.Collections.Generic;
using Dranovex.Api.Shared.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class HydratedDashboardColumnDto
    {
        public IList<LambdaWidgetDto> Widgets { get; set; } = new List<LambdaWidgetDto>();
    }
}
