/*
 * Plain data holding an item's constraint values, with separate bounds for dates, integers,
 * decimals and strings plus untyped MinimumValue and MaximumValue; nothing here checks that a
 * minimum is at most its maximum.
 */
using System;

namespace Dranovex.Mobile.Domain.Mapper.CustomDto
{
    public class ItemConstraintsCustomDto
    {
        public bool IsRequired { get; set; }
        public object DefaultValue { get; set; }
        public DateTimeOffset MinimumDateValue { get; set; }
        public int MinimumIntValue { get; set; }
        public int MaximumIntValue { get; set; }
        public decimal MinimumDecimalValue { get; set; }
        public decimal MaximumDecimalValue { get; set; }
        public int MaximumStringLength { get; set; }
        public int MinimumStringLength { get; set; }
        public object MinimumValue { get; set; }
        public object MaximumValue { get; set; }
        public int MinimumLength { get; set; }
        public int MaximumLength { get; set; }
    }
}
