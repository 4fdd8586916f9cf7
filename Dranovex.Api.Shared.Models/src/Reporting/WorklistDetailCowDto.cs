/*
 * Worklist cow entry with identifiers and pen. It adds a herd change link, a responsible user as
 * an id and as an identity object, change status, identification type and timestamps.
 */
using System;
using System.Collections.Generic;
using Dranovex.Api.Shared.Models.Herd;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Reporting
{
    public class WorklistDetailCowDto
    {
        public ulong DairyCowId { get; set; }

        public int CowNumber { get; set; }

        public string DisplayCowNumber { get; set; }

        public int? ControlNumber { get; set; }

        public string VisibleId { get; set; }

        public string ElectronicId { get; set; }

        public string IsoId { get; set; }

        public string CowName { get; set; }

        public ulong PenId { get; set; }

        public int PenNumber { get; set; }

        /// <summary>
        /// HerdChangeId, ResponsibleId and ChangeStatus are all nullable, so an entry may have no
        /// change attached.
        /// </summary>
        public ulong? HerdChangeId { get; set; }

        /// <summary>
        /// ResponsibleId and Responsible are set independently; nothing here keeps them in sync.
        /// </summary>
        public ulong? ResponsibleId { get; set; }

        public MinimalUserIdentityDto Responsible { get; set; }

        public ChangeStatus? ChangeStatus { get; set; }

        public IdentificationType? IdentificationType { get; set; }
        
        public DateTimeOffset? UpdatedAt { get; set; }

        public DateTimeOffset? CreatedAt { get; set; }

        /// <summary>
        /// Both lists start empty rather than null, so they can be enumerated or added to without a
        /// null check unless a setter assigns null.
        /// </summary>
        public IList<CowItemDto> CowItems { get; set; } = new List<CowItemDto>();

        public IList<EventChangeDataDto> Events { get; set; } = new List<EventChangeDataDto>();
    }
}
