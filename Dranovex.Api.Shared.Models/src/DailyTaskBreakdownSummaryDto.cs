/*
 * Counts tasks by outcome for one action date; the counters are independent, so nothing here makes
 * the parts add up to TotalTasks.
 */
using System;

namespace Dranovex.Api.Shared.Models
{
    public class DailyTaskBreakdownSummaryDto
    {
        public DateTimeOffset ActionDate { get; set; }
        public int TotalTasks { get; set; }
        public int ToDoTasks { get; set; }
        public int CompletedTasks { get; set; }
        public int SuccessfulTasks { get; set; }
        public int SkippedTasks { get; set; }
        public int WrongPenTasks { get; set; }
        public int FoundTasks { get; set; }
        public int NotFoundTasks { get; set; }
        public int SuspectedTimingFraudTasks { get; set; }
        public int RequiredCompletedTasks { get; set; }
    }
}
