/*
 * Inserts an item into a list and returns a de-duplicated copy capped at a limit.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dranovex.Mobile.Data.Extensions
{
    public static class ListExtensions
    {
        public static IList<T> AddOrReplaceWithLimit<T>(this IList<T> list, T value, int limit)
        {
            // The value is inserted into the caller's list, which keeps any duplicate; Distinct
            // keeps first occurrences, so [B, A, C] with A and limit 2 returns [A, B].
            list.Insert(0, value);
            return list.Distinct().Take(limit).ToList();
        }

        public static List<T> AddOrReplaceWithLimitByIndex<T>(this IList<T> list, T value, int limit, int index)
        {
            // Index must lie within 0..Count for a List; if value already appears before index,
            // that earlier copy is the one Distinct keeps.
            list.Insert(index, value);
            return list.Distinct().Take(limit).ToList();
        }
    }
}
