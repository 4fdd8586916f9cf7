/*
 * Appends one Tags pair for each tag after the base query string and joins the non-empty parts
 * with ampersands.
 */
using System.Collections.Generic;
using System.Linq;

namespace Dranovex.Api.Shared.Models
{
    public class GalleryCommandDefinitionQueryDto : BaseQueryDto
    {
        public List<string> Tags { get; set; }

        public override string AsQueryString()
        {
            var conditions = new List<string>
            {
                base.AsQueryString()
            };

            // A null Tags adds nothing, and tags a and b add Tags=a&Tags=b.
            conditions.AddRange(
                Tags?.Select(i => $"Tags=" + i)
                    ?? Enumerable.Empty<string>());
            return string.Join("&", conditions.Where(t => !string.IsNullOrEmpty(t)));
        }
    }
}
