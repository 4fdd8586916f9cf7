/*
 * Paged worklist details query with a done flag and an optional pen number.
 */
namespace Dranovex.Models.Query
{
    public class HerdWorklistDetailsQuery : PaginationQuery
    {
        /// <summary>
        /// If the pen number is omitted it defaults to 0, not null; only an explicit null leaves
        /// PenNumber null.
        /// </summary>
        public HerdWorklistDetailsQuery(int pageSize, int currentPage, bool isDone = false, ushort? penNumber = 0) : base(pageSize, currentPage)
        {
            IsDone = isDone;
            PenNumber = penNumber;
        }
        
        public bool IsDone { get; set; }
        public ushort? PenNumber { get; set; }
    }
}
