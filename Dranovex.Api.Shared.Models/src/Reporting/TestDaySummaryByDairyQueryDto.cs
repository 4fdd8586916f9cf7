/*
 * Filter for test day summaries by dairy, turned into URL query text by AsQueryString.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class TestDaySummaryByDairyQueryDto
    {
        public ulong? PenId { get; set; }

        public int LactationGroup { get; set; }

        public int? DaysBack { get; set; }

        /// <summary>
        /// PenId and DaysBack are added only when set, but LactationGroup is always added, even
        /// when 0. For example, PenId 5 with no DaysBack and LactationGroup 2 gives
        /// PenId=5&amp;LactationGroup=2, with no leading question mark.
        /// </summary>
        public string AsQueryString()
        {
            const string queryFormat = "{0}={1}";
            var queries = new List<string>();

            if (this.PenId.HasValue)
            {
                queries.Add(string.Format(queryFormat, nameof(this.PenId), this.PenId));
            }

            if (this.DaysBack.HasValue)
            {
                queries.Add(string.Format(queryFormat, nameof(this.DaysBack), this.DaysBack));
            }

            queries.Add(string.Format(queryFormat, nameof(this.LactationGroup), this.LactationGroup));

            return string.Join("&", queries.Where(t => !string.IsNullOrEmpty(t)));
        }
    }
}
