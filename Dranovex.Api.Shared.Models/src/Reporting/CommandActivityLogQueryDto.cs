/*
 * Filter for command activity logs that adds optional actor, command type and report command type
 * filters to the base query string.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Reporting;

public class CommandActivityLogQueryDto : QueryDto
{
    public ulong? ActorId { get; set; }
    public CommandType? CommandType { get; set; }

    public IList<ReportCommandType> ReportCommandType { get; set; }
    /// <summary>
    /// Declared with new, so it runs only when called through this type, and a QueryDto reference
    /// gets the base version instead. Enums are written by name, and each list entry adds its own
    /// ReportCommandType pair. Empty parts, such as an empty base string, are dropped before
    /// joining, so ActorId 5 alone gives "ActorId=5" with no leading ampersand.
    /// </summary>
    public new string AsQueryString()
    {
        var queryList = new List<string>{base.AsQueryString()};

        if (ActorId.HasValue)
        {
            queryList.Add($"{nameof(ActorId)}={ActorId}");
        }

        if (CommandType.HasValue)
        {
            queryList.Add($"{nameof(CommandType)}={CommandType}");
        }

        if (ReportCommandType is { Count: > 0 })
        {
            queryList.AddRange(ReportCommandType.Select(rct => $"{nameof(ReportCommandType)}={rct}"));
        }

        return string.Join("&", queryList.Where(f => !string.IsNullOrEmpty(f)));
    }
}
