/*
 * Describes one ingredient: its dairy, an optional producing recipe, loading and weighback
 * settings, average cost, inventory weights and 30, 60 and 90 day as-fed projections. It also
 * nests its locations and the recipes that use it. IEntity and IUpdateableEntity let shared code
 * handle it by Id and update time. The totals sit beside per-location lists, and nothing here ties
 * the two together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Feed
{
    public class IngredientDto : IEntity, IUpdateableEntity
    {
        public ulong Id { get; set; }
        public ulong DairyId { get; set; }
        /// <summary>
        /// Nullable, so an ingredient can exist without any producing recipe.
        /// </summary>
        public ulong? MadeByRecipeId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public string Name { get; set; }
        public bool IsInRecipe { get; set; }
        public bool IsTrackingInventory { get; set; }
        public string IngredientType { get; set; }
        public bool AllowWeighback { get; set; }
        public bool AllowManualLoad { get; set; }
        public int LoadToleranceWeight { get; set; }
        public string MicrobatcherId { get; set; }
        public bool IsPremix { get; set; }
        public decimal AverageCostPerUnit { get; set; }
        public decimal DailyAsFedRequiredWeight { get; set; }
        public decimal DaysLeft { get; set; }
        public decimal Projected30DayAsFedWeightRequirement { get; set; }
        public decimal Projected60DayAsFedWeightRequirement { get; set; }
        public decimal Projected90DayAsFedWeightRequirement { get; set; }
        /// <summary>
        /// Each location repeats the weight, days-left and projection fields at location level.
        /// </summary>
        public IList<IngredientLocationDto> IngredientLocations { get; set; }
        public IList<IngredientRecipeUsageDto> RecipeUsages { get; set; }
        public decimal InventoryAsFedWeight { get; set; }
        public decimal InventoryDryMatterWeight { get; set; }
    }
}
