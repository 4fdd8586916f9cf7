/*
 * Contract for a command's result: a title, name and description, optional saved and report
 * command ids, command and report command types, the statement and its expanded form, a result
 * key, a creation time and an optional session date.
 */
using System;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Herd {
    public interface ICommandResultDto {
        string Title { get; set; }
        string CommandName { get; set; }
        string Description { get; set; }
        string ReportCommandKey { get; set; }
        ulong? SavedCommandId { get; set; }
        ulong? ReportCommandId { get; set; }
        CommandType CommandType { get; set; }
        ReportCommandType ReportCommandType { get; set; }
        string Statement { get; set; }
        string ExpandedStatement { get; set; }
        DateTimeOffset CreatedAt { get; set; }
        string ResultKey { get; set; }
        DateTimeOffset? SessionDate { get; set; }
    }
}
