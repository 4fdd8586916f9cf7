/*
 * Builds the query string for dairy inventory requests from an optional lactation group and an
 * optional date range.
 */
#nullable enable
using System;
using System.Text;

namespace Dranovex.Api.Shared.Models.Reporting;

public class DairyInventoryQueryDto
{
    public int? LactationGroup { get; set; }
    public DateTime? FromDate { get; set; }
    public DateTime? ToDate { get; set; }

    public string QueryString
    {
        get
        {
            var sb = new StringBuilder();

            sb.Append(LactationGroup.HasValue ? $"{nameof(LactationGroup)}={LactationGroup}" : null);
            sb.Append('&');
            // Dates use the round-trip "o" format and are escaped because that format contains
            // colons and can contain a plus sign; a missing value adds no text.
            sb.Append(FromDate.HasValue ? $"{nameof(FromDate)}={Uri.EscapeDataString(FromDate.Value.ToString("o"))}" : null);
            sb.Append('&');
            sb.Append(ToDate.HasValue ? $"{nameof(ToDate)}={Uri.EscapeDataString(ToDate.Value.ToString("o"))}" : null);

            return sb.ToString();
        }
    }
}
