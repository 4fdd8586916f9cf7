/*
 * Writes the inherited Field and Order as "field=...&order=..." pairs.
 */
using Dranovex.Models.Sorting;

namespace Dranovex.Api.Shared.Models
{
    public class SortingDto<T> : Sorting<T>
    {
        public string AsQueryString()
        {
            return $"field={Field}&order={Order}";
        }
    }
}
