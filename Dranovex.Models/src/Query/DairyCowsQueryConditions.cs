/*
 * Filters for a dairy cow query: a since date, lactation, animal type and pen, each nullable so it
 * can be left unset.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Models.Query
{
    public class DairyCowsQueryConditions
    {
        public DateTimeOffset? SinceDate { get; set; }
        public byte? Lactation { get; set; }
        public AnimalType? AnimalType { get; set; }
        public ulong? PenId { get; set; }
    }
}
