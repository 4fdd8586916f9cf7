/*
 * Reports task scheduler state: the scheduled and failed counts, the last run time, and the failed
 * tasks as strings.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.FeedWatch.Heartbeat
{
    public class TaskSchedulerStatusDto
    {
        public int ScheduledCount { get; set; }

        public int FailedCount { get; set; }

        public DateTimeOffset? TaskLastRunAt { get; set; }

        public IEnumerable<string> FailedTasks { get; set; }
    }
}
