/*
 * Paged query restricted to a list of file types that the constructor stores as given.
 */
using System.Collections.Generic;
using Dranovex.Models.Reporting;

namespace Dranovex.Models.Query
{
    public class FileTypePaginationQuery : PaginationQuery
    {
        public FileTypePaginationQuery(int pageSize, int currentPage, IList<FileType> fileTypes) : base(pageSize,
            currentPage)
        {
            FileTypes = fileTypes;
        }

        public IList<FileType> FileTypes { get; set; }
    }
}
