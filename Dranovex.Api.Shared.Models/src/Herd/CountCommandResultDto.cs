/*
 * Holds the result of a count command and implements ICommandResultDto. It carries the statement
 * in raw and expanded forms, nullable ids for the saved or report command, and the count itself.
 */
using Dranovex.Api.Shared.Extensions;
using Dranovex.Models.Herd;
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CountCommandResultDto : ICommandResultDto
    {
        public string Title { get; set; }
        public string CommandName { get; set; }
        public string Description { get; set; }
        public string ReportCommandKey { get; set; }
        public ulong? SavedCommandId { get; set; }
        public ulong? ReportCommandId { get; set; }
        public CommandType CommandType { get; set; }
        public string Statement { get; set; }
        public string ExpandedStatement { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? SessionDate { get; set; }
        /// <summary>
        /// Defaults to Count, so an instance reports the count type unless a caller overrides it.
        /// </summary>
        public ReportCommandType ReportCommandType { get; set; } = ReportCommandType.Count;
        public string ResultKey { get;  set; }
        public int Count { get; set; }
    }
}
