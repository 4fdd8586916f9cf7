/*
 * Counts of attempted and failed care packages for a date, with a failure percent that is stored
 * as given rather than worked out here.
 */
using System;

namespace Dranovex.Api.Shared.Models.Reporting.Files
{
    public class CarePackageMetricsDto
    {
        public DateTimeOffset Date { get; set; }
        public uint AttemptedCarePackages { get; set; }
        public uint FailedCarePackages { get; set; }
        public float PercentFailure { get; set; }
    }
}
