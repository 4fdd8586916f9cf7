/*
 * Describes one dairy permission by access level, category, name and description, with a list of
 * dairy role summaries.
 */
using System.Collections.Generic;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyPermissionDto
    {
        public DairyAccessLevel AccessLevel { get; set; }
        public DairyPermissionCategory Category { get; set; }

        public string Name { get; set; }
        public string Description { get; set; }
        public List<DairyRoleSummaryDto> Roles { get; set; }
    }
}
