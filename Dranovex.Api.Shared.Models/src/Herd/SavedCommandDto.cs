/*
 * A saved report command for a dairy. It holds the id, dairy id, a deleted flag, name,
 * description, statement, report type and title, plus tags and an optional report command
 * definition id.
 */
using System.Collections.Generic;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class SavedCommandDto
    {
        public ulong Id { get; set; }

        public ulong DairyId { get; set; }

        public bool IsDeleted { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Statement { get; set; }

        public ReportCommandType ReportCommandType { get; set; }

        public string Title { get; set; }

        public List<string> Tags { get; set; }

        public ulong? ReportCommandDefinitionId { get; set; }
    }
}
