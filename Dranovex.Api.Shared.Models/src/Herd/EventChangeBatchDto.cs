/*
 * Splits event change results into Success and Failure lists. Both start empty, so callers can add
 * to them without null checks.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class EventChangeBatchDto
    {
        public List<EventChangeResultDto> Success { get; set; } = new List<EventChangeResultDto>();
        public List<EventChangeResultDto> Failure { get; set; } = new List<EventChangeResultDto>();
    }
}
