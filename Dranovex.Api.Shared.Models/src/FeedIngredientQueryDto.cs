/*
 * Starts from the base query string and appends each ingredient filter that is set. Each filter is
 * added with a leading ampersand.
 */
using System.Linq;
using System.Text;

namespace Dranovex.Api.Shared.Models
{
    public class FeedIngredientQueryDto : BaseQueryDto
    {
        public string IngredientTypes { get; set; }
        public string LocationNames { get; set; }
        public bool? IsInRecipe { get; set; }
        public bool? IsTrackingInventory { get; set; }
        public bool? IsPremix { get; set; }

        public override string AsQueryString()
        {
            var queryString = new StringBuilder(base.AsQueryString());

            if (!string.IsNullOrEmpty(IngredientTypes))
            {
                // The split drops empty entries and each name is escaped on its own, so the commas
                // added back stay as separators. For example, "Corn, Hay" gives
                // ingredientTypes=Corn,%20Hay, because the names are not trimmed.
                var ingredientTypesEncoded = IngredientTypes.Split(new[] { "," }, global::System.StringSplitOptions.RemoveEmptyEntries).Select(global::System.Uri.EscapeDataString);
                queryString.Append($"&ingredientTypes=" + string.Join(",", ingredientTypesEncoded));
            }

            if (!string.IsNullOrEmpty(LocationNames))
            {
                // Location names are handled the same way as ingredient types.
                var locationNamesEncoded = LocationNames.Split(new[] { "," }, global::System.StringSplitOptions.RemoveEmptyEntries).Select(global::System.Uri.EscapeDataString);
                queryString.Append($"&locationNames=" + string.Join(",", locationNamesEncoded));
            }

            // Each nullable flag is appended only when set and is written as True or False.
            if (IsInRecipe != null)
            {
                queryString.Append($"&isInRecipe={IsInRecipe}");
            }

            if (IsTrackingInventory != null)
            {
                queryString.Append($"&isTrackingInventory={IsTrackingInventory}");
            }

            if (IsPremix != null)
            {
                queryString.Append($"&isPremix={IsPremix}");
            }

            return queryString.ToString();
        }
    }
}
