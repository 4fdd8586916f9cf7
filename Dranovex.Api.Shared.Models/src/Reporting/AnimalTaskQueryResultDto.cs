/*
 * A page of animal tasks with its paging counts, plus the event codes, pen numbers, protocol plans
 * and responsible entries returned with it.
 */
using System.Collections.Generic;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class AnimalTaskQueryResultDto : QueryResultDto<AnimalTaskDto>
    {
        public IList<byte> EventCodes { get; set; }
        public IList<ushort> PenNumbers { get; set; }
        public IList<AnimalTaskProtocolDto> ProtocolPlans { get; set; }
        public IList<AnimalTaskResponsibleDto> Responsibles { get; set; }
    }
}
