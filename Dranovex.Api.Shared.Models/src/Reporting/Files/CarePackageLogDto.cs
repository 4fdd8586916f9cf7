using System;
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Reporting.Files
{
    /// <summary>
    /// One run of a care package export, with its timing, animal counts, output and status.
    /// </summary>
    public class CarePackageLogDto
    {
        public ulong Id { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public ulong DairyId { get; set; }

        public DateTimeOffset? StartedAt { get; set; }

        public DateTimeOffset? FinishedAt { get; set; }

        public int ActiveAnimalsCount { get; set; }

        public int NonActiveAnimalsCount { get; set; }

        public CarePackageOutputFormat OutputFormat { get; set; }

        /// <summary>
        /// Specifies the size of the compressed file with all of the output file In bytes. For example, if the output is json, this value will be the json, csv, and data dictionary compressed into a ZIP file.
        /// </summary>
        public long SizeInBytes { get; set; }

        public CarePackageStatus Status { get; set; }

        public string Error { get; set; }
    }
}
