/*
 * Dashboard view with the same fields as DashboardDefinitionDto apart from Index: id, timestamps,
 * title, integer type and full and mobile rows.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Dashboard;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DashboardOverviewDto
    {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset UpdatedAt { get; set; }
        public string Title { get; set; }
        public int Type { get; set; }
        public IList<DashboardRow> FullRows { get; set; }
        public IList<DashboardRow> MobileRows { get; set; }
    }
}
