/*
 * Collects the success and failure results of a worklist change. The constructor starts both lists
 * empty, so a new instance can be added to straight away.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class WorklistChangeResultsDto
    {
        public WorklistChangeResultsDto()
        {
            SuccessResults = new List<WorklistChangeSuccessResult>();
            FailureResults = new List<WorklistChangeFailureResult>();
        }

        public List<WorklistChangeSuccessResult> SuccessResults { get; set; }
        public List<WorklistChangeFailureResult> FailureResults { get; set; }
    }
}
