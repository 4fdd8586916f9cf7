/*
 * Listing entry for a dashboard: an entity type, its id and template id, timestamps, enabled flag,
 * title and position index.
 */
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DashboardSummaryDto
    {
        public EntityType EntityType { get; set; }
        public ulong Id { get; set; }
        public ulong DashboardTemplateId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public bool IsEnabled { get; set; }
        public string Title { get; set; }
        public int Index { get; set; }
    }
}
