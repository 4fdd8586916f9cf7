/*
 * Stored dashboard definition returned to clients: id, timestamps, title, an integer type,
 * separate full and mobile row layouts and a position index.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Dashboard;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DashboardDefinitionDto
    {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset UpdatedAt { get; set; }
        public string Title { get; set; }
        public int Type { get; set; }
        public IList<DashboardRow> FullRows { get; set; }
        public IList<DashboardRow> MobileRows { get; set; }
        public int Index { get; set; }
    }
}
