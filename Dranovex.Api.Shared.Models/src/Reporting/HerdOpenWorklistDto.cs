/*
 * Open worklist summary with exactly the members of BaseWorklistSummary; it adds none of its own.
 */
#nullable enable
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Reporting;

public class HerdOpenWorklistDto : BaseWorklistSummary
{
}
