/*
 * Holds one item's value for a cow. The raw Value is typed as object, with a DisplayValue string,
 * a type name and a unit of measure beside it.
 */
using NodaTime.Extensions;
using Dranovex.Api.Shared.Extensions;
using Dranovex.Models.Herd;
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowItemDto
    {
        public int ItemNumber { get; set; }
        public string Name { get; set; }
        public object Value { get; set; }
        public string DisplayValue { get; set; }
        public string Type { get; set; }
        public ItemUnitOfMeasure UnitOfMeasure { get; set; }
    }
}
