/*
 * One step in mixing a recipe, ordered by MixSequence, with an action type, a quantity, ingredient
 * and location details, as-fed and dry-matter quantities and a delay in minutes. Its own
 * RecipeInstructions list lets an instruction hold nested instructions, so the type forms a tree.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Feed;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Feed {
    public class RecipeInstructionDto : IEntity, ICreateableEntity, IUpdateableEntity {
        public ulong Id { get; set; }

        public ulong RecipeId { get; set; }

        public ulong? IngredientLocationId { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }

        public int MixSequence { get; set; }

        public RecipeActionType RecipeActionType { get; set; }

        public decimal Quantity { get; set; }

        /// <summary>
        /// IngredientId and IngredientLocationId are nullable, so a step does not have to name an
        /// ingredient.
        /// </summary>
        public ulong? IngredientId { get; set; }

        public string IngredientName { get; set; }

        public string IngredientType { get; set; }

        public bool IsPremix { get; set; }

        public string LocationName { get; set; }

        public float DryMatterPercent { get; set; }
        public decimal AsFedQuantity { get; set; }
        public decimal DryMatterQuantity { get; set; }
        public decimal DelayMinutes { get; set; }
        public IList<RecipeInstructionDto> RecipeInstructions { get; set; }
    }
}
