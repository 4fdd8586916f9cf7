/*
 * Carries a report data source as returned to callers: its identity, enabled and deleted flags,
 * schedule settings and owning entity. Source is dynamic, so its members are bound at runtime, and
 * a wrong member name fails only when the code runs. StartTime is a TimeSpan, not a date, so it
 * holds no calendar day.
 */
using System;
using Dranovex.Models.Interfaces;
using Dranovex.Models.Ops;
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Ops {
    public class ReportDataSourceDto {
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsDeleted { get; set; }
        public DomainType DomainType { get; set; }
        public string ReportName { get; set; }
        public string ReportDescription { get; set; }
        public ReportSourceType SourceType { get; set; }
        public dynamic Source { get; set; }
        public int RetentionCount { get; set; }
        public TimeSpan StartTime { get; set; }
        public int FrequencyInMinutes { get; set; }
        public ulong EntityId { get; set; }
        public EntityType EntityType { get; set; }
        public ReportSourceEntity SourceEntity { get; set; }
    }
}
