/*
 * Event filters: a date window, a since date, a lactation or all lactations, whether to include
 * protocol plans, and event codes.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Models.Query
{
    public class EventQueryConditions
    {
        public DateTimeOffset? MinimumDateFilter { get; set; }
        public DateTimeOffset? MaximumDateFilter { get; set; }
        public DateTimeOffset? SinceDate { get; set; }
        public byte? Lactation { get; set; }
        public bool AllLactations { get; set; }
        public bool IncludeProtocolPlans { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<int> EventCodes { get; set; } = new List<int>();
    }
}
