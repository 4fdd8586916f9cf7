/*
 * Query for file transfers that adds optional file, actor and transfer type filters to the base
 * query string.
 */
#nullable enable
using System.Collections.Generic;
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Reporting;

public class DairyFileTransferQueryDto : QueryDto
{
    public FileType? FileType { get; set; }
    public ActorType? ActorType { get; set; }
    public TransferType? TransferType { get; set; }

    /// <summary>
    /// Hides the base method with new, so it runs only through this type. Enums are cast to int, so
    /// a FileType member whose value is 3 adds "FileType=3". The filters are joined with ampersands
    /// and appended after the base query.
    /// </summary>
    public new string AsQueryString()
    {
        var query = base.AsQueryString();

        var fileFilters = new List<string>();
        if (FileType.HasValue)
        {
            fileFilters.Add($"{nameof(FileType)}={(int)FileType.Value}");
        }

        if (ActorType.HasValue)
        {
            fileFilters.Add($"{nameof(ActorType)}={(int)ActorType.Value}");
        }

        if (TransferType.HasValue)
        {
            fileFilters.Add($"{nameof(TransferType)}={(int)TransferType.Value}");
        }

        var fileFilterQuery = string.Join("&", fileFilters);
        return $"{query}&{fileFilterQuery}";
    }
}
