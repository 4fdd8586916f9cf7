/*
 * Sort settings: the name to order by and the sort direction, both fixed by the constructor.
 */
namespace Dranovex.Models.Query
{
    public class OrderingQuery
    {
        public OrderingQuery(string orderBy, bool isAscendingOrder)
        {
            OrderBy = orderBy;
            IsAscendingOrder = isAscendingOrder;
        }

        public string OrderBy { get; }
        public bool IsAscendingOrder { get; }
    }
}
