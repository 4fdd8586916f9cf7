/*
 * The same task page, with added counts of done, overdue and to-do tasks.
 */
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class AnimalTaskQueryResultWithCountsDto : AnimalTaskQueryResultDto
    {
        public int DoneCount { get; set; }
        public int OverdueCount { get; set; }
        public int ToDoCount { get; set; }
    }
}
