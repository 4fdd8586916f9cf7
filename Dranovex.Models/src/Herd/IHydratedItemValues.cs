/*
 * Joins stored item values with settable computed day counts and a projected calving date.
 */
using System;

namespace Dranovex.Models.Herd
{
    public interface IHydratedItemValues : IStoredItemValues,
        IItemValues
    {
        #region Milking Computed Values

        int AgeInDays { get; set; }
        int DaysCarriedCalf { get; set; }
        int DaysDry { get; set; }
        int DaysInMilk { get; set; }
        int DaysOpen { get; set; }
        int DaysSinceLastHeat { get; set; }
        /// <summary>
        /// Nullable, so a projected calving date may be absent.
        /// </summary>
        DateTimeOffset? ProjectedCalving { get; set; }
        #endregion
    }
}
