/*
 * Adds to a collection result the UTC time at which the instance was created.
 */
using System;

namespace Dranovex.Api.Shared.Models
{
    public class DatedCollectionDto<T> : CollectionDto<T>
    {
        public DateTimeOffset PlatformDate { get; } = DateTimeOffset.UtcNow;
    }
}
