/*
 * Holds one item's value on an animal, keeping the raw value and its display form as separate
 * strings, together with a type string and a unit of measure.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    public class CowItem
    {
        #region Properties

        public int ItemNumber { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public string DisplayValue { get; set; }

        public string Type { get; set; }

        public ItemUnitOfMeasure UnitOfMeasure { get; set; }

        #endregion //Properties
    }
}
