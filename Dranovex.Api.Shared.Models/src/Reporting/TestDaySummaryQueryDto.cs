/*
 * Date range and breakdown flag for test day summary queries.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class TestDaySummaryQueryDto
    {
        public DateTimeOffset? From { get; set; }

        public DateTimeOffset? To { get; set; }

        public bool BreakdownByLactationGroup { get; set; }

        /// <summary>
        /// Always writes all three keys, and a null date leaves an empty value, as in From=. Each
        /// date is formatted with yyyyMMdd in its own offset, without UTC conversion, and the flag
        /// renders as True or False.
        /// </summary>
        public virtual string AsQueryString()
        {
            return string.Format("{0}={1:yyyyMMdd}&{2}={3:yyyyMMdd}&{4}={5}", nameof(this.From), this.From, nameof(this.To), this.To, nameof(this.BreakdownByLactationGroup), this.BreakdownByLactationGroup);
        }
    }
}
