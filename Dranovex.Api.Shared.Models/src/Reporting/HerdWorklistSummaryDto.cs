/*
 * Worklist summary that adds nothing to BaseWorklistSummary.
 */
#nullable enable
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Reporting;

public class HerdWorklistSummaryDto : BaseWorklistSummary
{
}
