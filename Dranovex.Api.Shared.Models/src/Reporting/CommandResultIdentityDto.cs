/*
 * Identifies a command result by its command type, three statement strings, creation time and
 * result key, with optional links to a saved command, report command and worklist.
 */
#nullable enable
using System;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Herd;
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Reporting;

public class CommandResultIdentityDto
{
    public CommandType CommandType { get; set; }

    public string Statement { get; set; }
    public string FullStatement { get; set; }

    public DateTimeOffset CreatedAt { get; set; }
    public string ResultKey { get; set; }
    public string ExpandedStatement { get; set; }

    public ulong? SavedCommandId { get; set; }
    public ulong? ReportCommandId { get; set; }
    public ulong? HerdWorklistId { get; set; }
    public DateTimeOffset? SessionDate { get; set; }
    /// <summary>
    /// Fully qualified because Dranovex.Models.Ops is not imported in this file; it is nullable,
    /// unlike ReportCommandType on CommandActivityLogDto.
    /// </summary>
    public Dranovex.Models.Ops.ReportCommandType? ReportCommandType { get; set; }
}
