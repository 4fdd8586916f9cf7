/*
 * Wraps a list of items; Items starts as an empty list rather than null.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models
{
    public class CollectionDto<T>
    {
        public IList<T> Items { get; set; } = new List<T>();
    }
}
