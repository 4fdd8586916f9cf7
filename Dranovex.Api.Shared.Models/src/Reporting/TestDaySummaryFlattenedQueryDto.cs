/*
 * Filter for flattened test day summaries, rendered by AsQueryString.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class TestDaySummaryFlattenedQueryDto
    {
        public ulong? TestDaySummaryId { get; set; }

        public int? DaysBack { get; set; }

        /// <summary>
        /// Adds only values that are set and joins them with &amp;, returning an empty string when
        /// both are null. For example, TestDaySummaryId 12 and DaysBack 7 give
        /// TestDaySummaryId=12&amp;DaysBack=7.
        /// </summary>
        public string AsQueryString()
        {
            var queries = new List<string>();

            if (this.TestDaySummaryId.HasValue)
            {
                queries.Add($"{nameof(this.TestDaySummaryId)}={this.TestDaySummaryId.Value}");
            }

            if (this.DaysBack.HasValue)
            {
                queries.Add($"{nameof(this.DaysBack)}={this.DaysBack.Value}");
            }

            return string.Join("&", queries);
        }
    }
}
