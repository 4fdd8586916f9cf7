/*
 * Gives an entity a creation timestamp that keeps its offset.
 */
using System;

namespace Dranovex.Models.Interfaces
{
    public interface ICreateableEntity
    {
        DateTimeOffset CreatedAt { get; set; }
    }
}
