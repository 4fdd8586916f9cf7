/*
 * Gives one group's average mature-equivalent milk, keyed by an Index.
 */
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyCowsGroupMatureEquivalentMilkDto
    {
        public int Index { get; set; }
        public decimal MatureEquivalentMilkAverage { get; set; }
    }
}
