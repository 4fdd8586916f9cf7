/*
 * Writes an optional date range as dateFrom and dateTo in the "u" format; an unset bound leaves
 * its value empty, for example dateFrom=&dateTo=.
 */
using System;

namespace Dranovex.Api.Shared.Models
{
    public class DateRangeQueryDto
    {
        public DateTimeOffset? DateFrom { get; set; }
        public DateTimeOffset? DateTo { get; set; }

        public string AsQueryString()
        {
            return $"dateFrom={DateFrom?.ToString("u")}&dateTo={DateTo?.ToString("u")}";
        }
    }
}
