/*
 * Holds the report settings that a widget template carries in its ReportDefinition. It has no ids,
 * timestamps, flags or owning entity, so it can describe a data source before one exists.
 */
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class ReportDataSourceTemplateDto {
        public string ReportDescription { get;  set; }
        public string ReportName { get;  set; }
        public int RetentionCount { get; set; }
        public global::System.TimeSpan StartTime { get; set; }
        public int FrequencyInMinutes { get; set; }
        public dynamic Source { get;  set; }
        public ReportSourceType SourceType { get; set; }
    }
}
