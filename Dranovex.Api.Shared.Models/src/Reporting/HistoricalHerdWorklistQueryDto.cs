/*
 * Query for historical herd worklists that adds optional list name, description and days-back
 * filters to the base query string.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Reporting;

public class HistoricalHerdWorklistQueryDto : BaseQueryDto
{
    public IList<WorklistType> WorklistTypes { get; set; } = new List<WorklistType>();
    public string? ListName { get; set; }
    public string ListDesc { get; set; }
    public int? DaysBack { get; set; }

    /// <summary>
    /// Overrides the base method, so it also runs through a BaseQueryDto reference. Empty parts are
    /// dropped before joining, so with an empty base string and DaysBack 7 the result is
    /// "DaysBack=7" with no leading ampersand.
    /// </summary>
    public override string AsQueryString()
    {
        var queryList = new List<string>
                        {
                            base.AsQueryString()
                        };


        // Values are URL encoded before being added.
        if (!string.IsNullOrEmpty(ListName))
        {
            // Escaping keeps spaces and ampersands from splitting the value, so a name "A & B"
            // becomes "A%20%26%20B".
            queryList.Add($"{"ListName"}={Uri.EscapeDataString(ListName)}");
        }

        if (!string.IsNullOrEmpty(ListDesc))
        {
            queryList.Add($"{"ListDesc"}={Uri.EscapeDataString(ListDesc)}");
        }

        if(DaysBack.HasValue)
        {
            queryList.Add($"{"DaysBack"}={DaysBack.Value}");
        }

        return string.Join("&", queryList.Where(t => !string.IsNullOrEmpty(t)));
    }
}
