/*
 * A QueryResultDto of WorklistDetailCowDto, plus counts for the to-do and done tabs.
 */
namespace Dranovex.Api.Shared.Models.Reporting
{
    public class WorklistDetailQueryResultDto : QueryResultDto<WorklistDetailCowDto>
    {
        public int TodoTabCount { get; set; }

        public int DoneTabCount { get; set; }
    }
}
