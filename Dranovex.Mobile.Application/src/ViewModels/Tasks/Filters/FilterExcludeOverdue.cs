/*
 * Keeps tasks whose action date is today or later, using the local clock and comparing calendar
 * dates only.
 */
using System;

namespace Dranovex.Mobile.Application.ViewModels.Tasks.Filters
{
    public class FilterExcludeOverdue : Filter
    {
        public override bool ApplyFilter(TaskItemViewModel task)
        {
            var now = new DateTimeOffset(DateTime.Now).Date;
            var taskDate = task.ProtocolAction?.ActionDate.DateTime;
            // When ProtocolAction is null, taskDate is null and the lifted comparison yields
            // false, so the task is excluded.
            return now <= taskDate;
        }
    }
}
