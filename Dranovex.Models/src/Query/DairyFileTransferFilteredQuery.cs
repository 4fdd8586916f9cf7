/*
 * Paged query for one dairy's file transfers, with optional filters on file type, actor type,
 * transfer type and domain type.
 */
using Dranovex.Models.Ops;
using Dranovex.Models.Reporting;

namespace Dranovex.Models.Query
{
    public class DairyFileTransferFilteredQuery : PaginationQuery
    {
        /// <summary>
        /// The dairy ID and the paging values come through the constructor; the four nullable
        /// filters are set afterwards.
        /// </summary>
        public DairyFileTransferFilteredQuery(ulong dairyId, int pageSize, int currentPage) : base(pageSize,
            currentPage)
        {
            DairyId = dairyId;
        }

        public ulong DairyId { get; set; }
        public FileType? FileType { get; set; }
        public ActorType? ActorType { get; set; }
        public TransferType? TransferType { get; set; }
        public DomainType? DomainType { get; set; }
    }
}
