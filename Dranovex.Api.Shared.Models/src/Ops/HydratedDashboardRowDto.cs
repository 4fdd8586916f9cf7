/*
 * Dashboard row holding columns; the list starts empty, not null.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class HydratedDashboardRowDto
    {
        public IList<HydratedDashboardColumnDto> Columns { get; set; } = new List<HydratedDashboardColumnDto>();
    }
}
