/*
 * Describes one storage location of an ingredient: the optional feed location, dry matter percent,
 * unit costs, inventory weights, days left, projections, and nested dry matter history and
 * inventory movements. It adds ICreateableEntity to IEntity and IUpdateableEntity, so the creation
 * time is also part of the shared contract. Copies of the ingredient and type names let a location
 * be shown without loading its parent.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Feed
{
    public class IngredientLocationDto : IEntity, ICreateableEntity, IUpdateableEntity
    {
        public ulong Id { get; set; }
        public ulong IngredientId { get; set; }
        /// <summary>
        /// Nullable, so a row need not be linked to a feed location.
        /// </summary>
        public ulong? FeedLocationId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public string LocationName { get; set; }
        public decimal DryMatterPercent { get; set; }
        public bool IsInRecipe { get; set; }
        public bool IsTrackingInventory { get; set; }
        /// <summary>
        /// Null whenever no start time is recorded, independent of IsTrackingInventory.
        /// </summary>
        public DateTimeOffset? InventoryTrackingStartedAt { get; set; }
        public decimal AsFedUnitCost { get; set; }
        /// <summary>
        /// Both cost bases are carried, so callers need not convert between them.
        /// </summary>
        public decimal DryMatterUnitCost { get; set; }
        public decimal InventoryAsFedWeight { get; set; }
        public decimal InventoryDryMatterWeight { get; set; }
        public decimal DailyAsFedRequiredWeight { get; set; }
        public string IngredientName { get; set; }
        public string IngredientTypeName { get; set; }
        public decimal DaysLeft { get; set; }
        public decimal Projected30DayAsFedWeightRequirement { get; set; }
        public decimal Projected60DayAsFedWeightRequirement { get; set; }
        public decimal Projected90DayAsFedWeightRequirement { get; set; }
        public IList<DryMatterHistoryDto> DryMatterHistory { get; set; }
        public IList<InventoryMovementSummaryDto> InventoryMovements { get; set; }
    }
}
