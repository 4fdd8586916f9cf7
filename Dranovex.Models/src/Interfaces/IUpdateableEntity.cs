/*
 * Nullable update timestamp, so an entity can carry no update time.
 */
using System;

namespace Dranovex.Models.Interfaces
{
    public interface IUpdateableEntity
    {
        DateTimeOffset? UpdatedAt { get; set; }
    }
}
