using System;
using System.Collections.Generic;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Pen with zone details, costs and occupancy figures merged in for display.
    /// </summary>
    public class AggregatedPenDto
    {
        #region Properties

        /// <summary>
        /// The identifier for pen
        /// </summary>
        public ulong Id { get; set; }

        /// <summary>
        /// The identifier for pen's zone (this is barns in the past)
        /// </summary>
        public ulong ZoneId { get; set; }

        /// <summary>
        /// The date pen was created
        /// </summary>
        public DateTimeOffset CreatedAt { get; set; }

        /// <summary>
        /// The date pen was last updated
        /// </summary>
        public DateTimeOffset? UpdatedAt { get; set; }

        /// <summary>
        /// The pen number defined for each pen, for the same zone it will be unique
        /// </summary>
        public ushort PenNumber { get; set; }

        /// <summary>
        /// The pen type. Defining if the pen is flat, tied, free stall etc.
        /// </summary>
        public int PenType { get; set; }

        /// <summary>
        /// The purpose for this pen: calf  pen, hospital pen, heifer pen
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The capacity of this pen
        /// </summary>
        public ushort Capacity { get; set; }

        /// <summary>
        /// Flag indicating is this a bull pen
        /// </summary>
        public bool IsBullPen { get; set; }

        /// <summary>
        /// Flag indicating is this an artificial insemination pen.
        /// </summary>
        public bool IsArtificialInseminationPen { get; set; }

        /// <summary>
        /// Flag indicating if this pen is for milking.
        /// </summary>
        public bool IsMilkingPen { get; set; }

        /// <summary>
        /// Flag indicating if this pen is for dry animals.
        /// </summary>
        public bool IsDryPen { get; set; }

        /// <summary>
        /// Flag indicating if this is a hospital pen.
        /// </summary>
        public bool IsHospitalPen { get; set; }

        /// <summary>
        /// Flag indicating if this is a calf pen.
        /// </summary>
        public bool IsCalfPen { get; set; }

        /// <summary>
        /// Flag indicating if this is a user created pen.
        /// </summary>
        public bool IsUserPen { get; set; }

        /// <summary>
        /// Flag indicating if this is a active pen.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Flag indicating if this is deleted.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// The identifier for the feed pen that this pen is using for feeding
        /// </summary>
        public ulong? FeedPenId { get; set; }

        /// <summary>
        /// The amount of different pens this pen shares
        /// </summary>
        public int FeedingPenCount { get; set; }

        /// <summary>
        /// The amount of actual pens this share system pen is sharing
        /// </summary>
        public int ActualPenCount { get; set; }

        /// <summary>
        /// What is the target dry matter per head for this pen.
        /// </summary>
        public decimal? TargetDryMatterPerHead { get; set; }

        /// <summary>
        /// The accumulated animal cost.
        /// </summary>
        public decimal AnimalCost { get; set; }

        /// <summary>
        /// Gets the zone number for the Pen.
        /// </summary>
        public int ZoneNumber { get; set; }

        /// <summary>
        /// Gets the zone name for the Pen.
        /// </summary>
        public string ZoneName { get; set; }

        /// <summary>
        /// Gets the Herd Code for the Pen.
        /// </summary>
        public string HerdCode { get; set; }

        /// <summary>
        /// Gets the Premise ID for the Pen.
        /// </summary>
        public string PremiseId { get; set; }

        /// <summary>
        /// Gets the cost of the Pen
        /// </summary>
        public decimal PenCost { get; set; }

        /// <summary>
        /// Gets the percentage of how much of defined pen capacity does this pen has.
        /// </summary>
        public double CapacityPercentage { get; set; }

        /// <summary>
        /// Gets the remaining space in the pen before it based it capacity.
        /// </summary>
        public int RemainingSpace { get; set; }

        /// <summary>
        /// Gets the Recipes active for the Pen
        /// </summary>
        public IList<Feed.RecipeDto> ActiveRecipes { get; set; }
        #endregion
    }
}
