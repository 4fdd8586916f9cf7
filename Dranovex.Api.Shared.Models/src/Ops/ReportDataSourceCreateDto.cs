using System;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// A Report Data Source is now essentially a saved command.
    /// A LambdaWidget specifies command type, and the command data
    /// is determined by either the central command/data sources
    /// or a DairyFarm/Company provided 3rd party endpoint.
    /// </summary>
    public class ReportDataSourceCreateDto
    {
        /// <summary>
        /// Required on an enum passes even when omitted, since an omitted value binds to the
        /// default member.
        /// </summary>
        [Required]
        public DomainType DomainType { get; set; }

        [Required(AllowEmptyStrings = false)]
        public string ReportName { get; set; }

        [Required(AllowEmptyStrings = false)]
        public string ReportDescription { get; set; }

        /// <summary>
        /// The source that is included does not matter, but where it executes does based on SourceType.
        /// </summary>
        [Required]
        public ReportSourceType SourceType { get; set; }

        /// <summary>
        /// How many past results are kept.
        /// </summary>
        [Required]
        public int RetentionCount { get; set; }

        /// <summary>
        /// Time of day the schedule starts; runs then repeat every FrequencyInMinutes.
        /// </summary>
        [Required]
        public TimeSpan StartTime { get; set; }

        [Required]
        public int FrequencyInMinutes { get; set; }

        /// <summary>
        /// Free-form source payload; SourceType decides where it runs.
        /// </summary>
        public object Source { get; set; }
    }
}
