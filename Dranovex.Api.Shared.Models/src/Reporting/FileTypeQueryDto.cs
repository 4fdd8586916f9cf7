/*
 * Query that carries a list of file types on top of the base query.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Ops;
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Reporting;

public class FileTypeQueryDto : BaseQueryDto
{
    public IList<FileType> FileTypes { get; set; }

    /// <summary>
    /// Hides the base method with new. It returns the base string unchanged when the list is null
    /// or empty, and otherwise appends one FileTypes pair per entry, written by enum name.
    /// </summary>
    public new string AsQueryString()
    {
        var query = base.AsQueryString();

        if (FileTypes == null || FileTypes.Count == 0)
        {
            return query;
        }

        var fileTypes = FileTypes.Select(ft => $"{nameof(FileTypes)}={ft}");
        var fileTypeQuery = string.Join("&", fileTypes);
        return $"{query}&{fileTypeQuery}";
    }
}
