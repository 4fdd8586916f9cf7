namespace Dranovex.Models.Sorting
{
    /// <summary>
    /// A sort request: the field to sort by and the order.
    /// </summary>
    public class Sorting<T>
    {
        public T Field { get; set; }

        public SortingOrder Order { get; set; }
    }
}
