/*
 * Summarizes one earlier lactation: key dates, whole-number totals including corrected milk
 * weights, mature equivalent, relative value, day counts and a text age. It satisfies the entity,
 * creatable and updateable interfaces through Id, CreatedAt and UpdatedAt.
 */
using System;
using Dranovex.Api.Shared.Extensions;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowPrevLactDto : IEntity, ICreateableEntity, IUpdateableEntity
    {
        public int Lactation { get; set; }
        /// <summary>
        /// These dates are nullable, so a lactation that lacks one, such as a dry date, holds null
        /// there.
        /// </summary>
        public DateTimeOffset? FreshDate { get; set; }
        public DateTimeOffset? ConceptionDate { get; set; }
        public DateTimeOffset? CalvingDate { get; set; }
        public DateTimeOffset? DryDate { get; set; }
        public int TotalMilk { get; set; }
        public int TotalFat { get; set; }
        public int TotalProtein { get; set; }
        public int TotalFatCorrectedMilkWeight { get; set; }
        public int TotalEnergyCorrectedMilkWeight { get; set; }
        public int MatureEquivalentMilk { get; set; }
        public int RelativeValue { get; set; }
        public int DaysOpen { get; set; }
        public int DaysInMilk { get; set; }
        public int DaysDry { get; set; }
        public string Age { get; set; }
        public ulong Id { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
    }
}
