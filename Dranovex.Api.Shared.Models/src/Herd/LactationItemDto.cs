/*
 * Holds one item's value for a single lactation as a raw object, with its type name and display
 * text. It also carries the lactation's optional start and end, its length and an optional unit.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class LactationItemDto
    {
        public int Lactation { get; set; }
        public object Value { get; set; }
        public string Type { get; set; }
        public string DisplayValue { get; set; }
        public DateTimeOffset? LactationStartedAt { get; set; }
        public DateTimeOffset? LactationEndedAt { get; set; }
        public ItemUnitOfMeasure? UnitOfMeasure { get; set; }
        public int LactationLength { get; set; }
    }
}
