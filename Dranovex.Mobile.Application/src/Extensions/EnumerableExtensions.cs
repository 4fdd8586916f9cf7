/*
 * Provides a bounded-concurrency async foreach and a way to refill an MvvmCross observable
 * collection from projected items.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Dranovex.Mobile.Application.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Splits the source into maxPartitionCount partitions that pull items on demand. Each
        /// partition awaits its items one after another, so at most that many actions run at once:
        /// 10 items with the default of 4 run four at a time.
        /// </summary>
        public static Task ParallelForEachAsync<T>(this IEnumerable<T> source, Func<T, Task> action, int maxPartitionCount = 4)
            => Task.WhenAll(Partitioner
                .Create(source)
                .GetPartitions(maxPartitionCount)
                .AsParallel()
                .Select(async partition =>
                {
                    // Disposes the partition even when an action throws, and the exception ends
                    // only that partition's loop.
                    using (partition)
                        while (partition.MoveNext())
                            await action(partition.Current);
                }));

        /// <summary>
        /// Replaces the collection's items with the source's, each made by the given factory.
        /// </summary>
        public static void GenerateObservableCollection<TSource, TItem>(this MvvmCross.ViewModels.MvxObservableCollection<TItem> collection, IEnumerable<TSource> source, Func<TSource, TItem> factory)
            => collection.ReplaceWith(source.Select(factory));
    }
}
