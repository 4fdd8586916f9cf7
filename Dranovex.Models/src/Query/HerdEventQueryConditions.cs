/*
 * Herd event filters by a created-or-modified window, an event date window, lactation, event name
 * and event codes.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Models.Query
{
    public class HerdEventQueryConditions
    {
        public DateTimeOffset? CreatedOrModifiedAfterDate { get; set; }
        public DateTimeOffset? CreatedOrModifiedBeforeDate { get; set; }
        public DateTimeOffset? AfterEventDate { get; set; }
        public DateTimeOffset? BeforeEventDate { get; set; }
        public byte? Lactation { get; set; }
        public string EventName { get; set; }
        /// <summary>
        /// Empty list by default, not null.
        /// </summary>
        public List<int> EventCodes { get; set; } = new List<int>();
    }
}
