/*
 * Dashboard template with domain and entity type, title, description and enabled flag. Its layout
 * sits in DashboardDefinition, typed as the same DashboardStructure used by the create and update
 * bodies.
 */
using System;
using Dranovex.Models.Ops;
using Dranovex.Models.Dashboard;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DashboardTemplateDto
    {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public bool IsEnabled { get; set; }
        public DomainType DomainType { get; set; }
        public EntityType EntityType { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public DashboardStructure DashboardDefinition { get; set; }
    }
}
