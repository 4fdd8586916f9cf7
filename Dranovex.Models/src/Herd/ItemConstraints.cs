/*
 * Describes the input limits for an item value. The base class holds whether a value is required
 * and a default value. Each subclass adds bounds for one kind of value: minimum and maximum values
 * for integers, unsigned 64-bit numbers and decimals, minimum and maximum lengths for strings, and
 * a minimum for dates. GetItemTypeConstraints in ItemTypeExtensions chooses and fills the subclass
 * for each stored item type.
 */
using System;

namespace Dranovex.Models.Herd
{
    public class ItemConstraints
    {
        public bool IsRequired { get; set; }
        /// <summary>
        /// Typed object so each subclass can hold a default of its own kind. ItemTypeExtensions
        /// boxes a ulong 0 for Int64 constraints and 0m for decimal ones, so unboxing must use that
        /// exact type.
        /// </summary>
        public object DefaultValue { get; set; }
    }

    public class IntegerItemConstraints : ItemConstraints
    {
        public int MinimumValue { get; set; }
        public int MaximumValue { get; set; }
    }

    public class Int64ItemConstraints : ItemConstraints
    {
        public ulong MinimumValue { get; set; }
        public ulong MaximumValue { get; set; }
    }

    public class DecimalItemConstraints : ItemConstraints
    {
        public decimal MinimumValue { get; set; }
        public decimal MaximumValue { get; set; }
    }

    public class StringItemConstraints : ItemConstraints
    {
        public int MinimumLength { get; set; }
        public int MaximumLength { get; set; }
    }

    public class DateItemConstraints : ItemConstraints
    {
        // Dec.31.1960 is the BaselineDate which is used to store date fields for a herd.
        public DateTimeOffset MinimumValue { get; set; }
        #region Baseline date
        static readonly DateTimeOffset BaselineDate = new DateTimeOffset(new DateTime(1960, 12, 31));
        #endregion
    }
}
