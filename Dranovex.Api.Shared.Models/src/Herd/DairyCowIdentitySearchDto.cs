/*
 * Extends the cow search with an optional AnimalType filter, appended after the base query string.
 */
using System.Collections.Generic;
using System.Linq;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyCowIdentitySearchDto : DairyCowSearchDto
    {
        public AnimalType? AnimalType { get; set; }

        public override string AsQueryString()
        {
            var list = new List<string> { base.AsQueryString() };
            if (AnimalType.HasValue)
            {
                list.Add($"{nameof(AnimalType)}={AnimalType.Value}");
            }

            // Drops empty parts, then joins the rest with '&', giving for example
            // IncludeDeleted=False&AnimalType= followed by the enum name.
            return string.Join($"{ParameterDelimiter}", list.Where(t => !string.IsNullOrEmpty(t)));
        }
    }
}
