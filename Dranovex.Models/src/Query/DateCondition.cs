/*
 * Wraps one optional date that is used as a query condition.
 */
using System;

namespace Dranovex.Models.Query
{
    public class DateCondition
    {
        public DateTimeOffset? DateOf { get; set; }
    }
}
