/*
 * A feeding of one pen with one recipe in a feeding period, starting at StartTime, with optional
 * equipment and an optional parent feeding. Alongside these ids it carries display names, the pen
 * count, the recipe's dry-matter percent and per-head and total as-fed and dry-matter weights. The
 * class only holds these values and does not compute them or check them against each other.
 */
using System;
using Dranovex.Models.Feed;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Feed {
    public class FeedingDto : IEntity, ICreateableEntity, IUpdateableEntity {
        public ulong Id { get; set; }

        public ulong FeedingPeriodId { get; set; }

        public ulong FeedPenId { get; set; }

        public ulong RecipeId { get; set; }

        public ulong? EquipmentId { get; set; }

        /// <summary>
        /// Nullable, so a feeding without a parent holds null here rather than 0.
        /// </summary>
        public ulong? ParentFeedingId { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public TimeSpan StartTime { get; set; }

        public decimal DryMatterTargetWeightPerHead { get; set; }

        public FeedingOverrideType OverrideType { get; set; }

        public decimal OverrideQuantity { get; set; }

        public bool IsBalance { get; set; }

        public string FeedingPeriodName { get; set; }

        public int PenCount { get; set; }

        public string RecipeName { get; set; }

        public decimal RecipeDryMatterPercent { get; set; }

        public string EquipmentName { get; set; }

        public decimal AsFedTargetWeightPerHead { get; set; }
        public decimal TotalAsFedTargetWeight { get; set; }
        public decimal TotalDryMatterTargetWeight { get; set; }
    }
}
