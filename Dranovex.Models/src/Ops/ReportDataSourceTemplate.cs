using System;
using Dranovex.Models.Reporting;

namespace Dranovex.Models.Ops
{
    /// <summary>
    /// A data source template determines the data (Source) that will be returned to a report generator. It is intended to
    /// act like a class template. It defines the data source that a DataSources instance will have upon creation in Ops.
    /// This feature makes it possible/easy for us to have the same data source structure for all instances of a specific
    /// class of product edition.</summary>
    public class ReportDataSourceTemplate
    {
        /// <summary>
        /// The purpose of the report that will be generated, ex "Cow Events By Sire".</summary>
        public string ReportDescription { get; set; }

        /// <summary>
        /// A short name, separate from the longer ReportDescription.
        /// </summary>
        public string ReportName { get; set; }

        /// <summary>
        /// The start time of this DataSource in UTC.
        /// EX: 0 hours 0 minutes would be midnight Edmonton if running on mountain time because Edmonton is UTC -6/-7 which
        /// means it is 6am/7am in UTC and the day will end later.</summary>
        public TimeSpan StartTime { get; set; }

        /// <summary>
        /// The frequency, in MINUTES, that data in the report should be generated/refreshed.</summary>
        public int FrequencyInMinutes { get; set; }

        /// <summary>
        /// This is the source of the data. It's type depends on the SourceType.
        /// </summary>
        public object Source { get; set; }

        /// <inheritdoc cref="DataSource.SourceType"/>
        public ReportSourceType SourceType { get; set; }

        /// <summary>
        /// The number of generated results to keep.
        /// </summary>
        public int RetentionCount { get; set; }
    }
}
