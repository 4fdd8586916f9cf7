/*
 * Gives an entity the date of its event, with its offset.
 */
using System;

namespace Dranovex.Models.Interfaces
{
    public interface IEventBasedEntity
    {
        DateTimeOffset EventDate { get; set; }
    }
}
