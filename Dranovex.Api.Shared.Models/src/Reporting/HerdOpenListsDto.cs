/*
 * Pairs open task counters with a list of open worklist summaries, held as public fields.
 */
#nullable enable
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Reporting;

public class HerdOpenListsDto
{
    public HerdOpenTasksDto Tasks;
    public List<HerdOpenWorklistDto> Items;
}
