/*
 * A dairy's recipe with its density factor, premix and replacement flags, costs and per-head
 * weights, plus nested lists of the pens fed with it, its mixing instructions, its alternates and
 * its as-fed and dry-matter composition. Replacement is described twice: by the names in
 * RecipesBeingReplaced and ReplacedByRecipe, and by the IsReplacingRecipe and IsReplacedByRecipe
 * flags, and these are set independently.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Feed {
    public class RecipeDto : IEntity, ICreateableEntity, IUpdateableEntity {
        public ulong Id { get; set; }
        public ulong DairyId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public string Name { get; set; }
        public decimal DensityFactor { get; set; }
        public bool IsPremix { get; set; }
        public IList<string> RecipesBeingReplaced { get; set; }
        public string ReplacedByRecipe { get; set; }
        public bool IsActive { get; set; }
        public bool IsReplacingRecipe { get; set; }
        public bool IsReplacedByRecipe { get; set; }
        public int AnimalsFed { get; set; }
        /// <summary>
        /// The cost fields are nullable, so a recipe can lack costs while its weights still hold
        /// values.
        /// </summary>
        public decimal? AsFedUnitCost { get; set; }
        public decimal? DryMatterUnitCost { get; set; }
        public decimal DryMatterPercent { get; set; }
        public decimal AsFedWeightPerHead { get; set; }
        public decimal DryMatterWeightPerHead { get; set; }
        public decimal? CostPerHead { get; set; }
        public IList<FeedPenRecipeAssignmentDto> PensFedWithRecipe { get; set; }
        public bool IsPremixInUse { get; set; }
        public IList<RecipeInstructionDto> RecipeInstructions { get; set; }
        public IList<RecipeAlternateDto> RecipeAlternates { get; set; }
        public IList<RecipeCompositionDto> AsFedComposition { get; set; }
        public IList<RecipeCompositionDto> DryMatterComposition { get; set; }
    }
}
