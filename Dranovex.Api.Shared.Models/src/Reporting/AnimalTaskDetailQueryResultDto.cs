/*
 * Extends the query result of AnimalTaskDto rows with done, overdue and to-do counts, plus lists
 * of event codes, pen numbers, protocol plans and responsibles returned with them.
 */
using System.Collections.Generic;
using Dranovex.Api.Shared.Models.Herd;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class AnimalTaskDetailQueryResultDto : QueryResultDto<AnimalTaskDto>
    {
        public int DoneCount { get; set; }
        public int OverdueCount { get; set; }
        public int ToDoCount { get; set; }
        /// <summary>
        /// Byte and ushort limit event codes to 0 to 255 and pen numbers to 0 to 65535.
        /// </summary>
        public IList<byte> EventCodes { get; set; }
        public IList<ushort> PenNumbers { get; set; }
        public IList<AnimalTaskProtocolDto> ProtocolPlans { get; set; }
        public IList<AnimalTaskResponsibleDto> Responsibles { get; set; }
    }
}
