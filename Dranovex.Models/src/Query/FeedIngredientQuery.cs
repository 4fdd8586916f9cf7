/*
 * Paged feed ingredient query with list filters for ingredient types and locations, and nullable
 * flags for recipe use, inventory tracking and premix.
 */
using System.Collections.Generic;

namespace Dranovex.Models.Query
{
    public class FeedIngredientQuery : PaginationQuery
    {
        public FeedIngredientQuery(int pageSize, int currentPage) : base(pageSize, currentPage)
        {
        }
        /// <summary>
        /// Neither list has an initializer, so both stay null unless they are assigned.
        /// </summary>
        public IList<string> IngredientTypes { get; set; }
        public IList<string> LocationNames { get; set; }
        public bool? IsInRecipe { get; set; }
        public bool? IsTrackingInventory { get; set; }
        public bool? IsPremix { get; set; }
    }
}
