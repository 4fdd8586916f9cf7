/*
 * Top of a dashboard tree: a definition holds separate full and mobile row lists, each row holds
 * columns and each column holds widgets. The row lists here start null.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class HydratedDashboardDefinitionDto
    {
        public ulong Id { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset UpdatedAt { get; set; }

        public string Title { get; set; }

        public int Type { get; set; }

        public IList<HydratedDashboardRowDto> FullRows { get; set; }

        public IList<HydratedDashboardRowDto> MobileRows { get; set; }

        public int Index { get; set; }
    }
}
