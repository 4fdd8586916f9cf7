/*
 * One cow on a worklist, with its internal id, several identifiers and display number, name, pen,
 * herd status, items and events.
 */
using System.Collections.Generic;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class WorklistCowDto
    {
        public ulong DairyCowId { get; set; }

        public int CowNumber { get; set; }

        public string DisplayCowNumber { get; set; }

        /// <summary>
        /// The only nullable number here; the string identifiers may also be left null.
        /// </summary>
        public int? ControlNumber { get; set; }

        public string VisibleId { get; set; }

        public string ElectronicId { get; set; }

        public string IsoId { get; set; }

        public string CowName { get; set; }

        public int PenNumber { get; set; }

        public ulong PenId { get; set; }

        /// <summary>
        /// Not present in WorklistDetailCowDto, which carries change status instead.
        /// </summary>
        public DairyCowHerdStatus HerdStatus { get; set; }

        /// <summary>
        /// Items and Events start as null, unlike WorklistDetailCowDto, which starts its lists
        /// empty.
        /// </summary>
        public IList<CowItemDto> Items { get; set; }

        public IList<EventChangeDataDto> Events { get; set; }
    }
}
