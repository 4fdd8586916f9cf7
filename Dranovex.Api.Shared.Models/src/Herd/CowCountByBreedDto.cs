/*
 * Maps each breed name to a count of cows.
 */
using Dranovex.Api.Shared.Extensions;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowCountByBreedDto
    {
        public Dictionary<string, int> Items { get; set; }
    }
}
