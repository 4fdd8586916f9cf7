/*
 * Holds the item cards of a cow card configuration.
 */
using Dranovex.Api.Shared.Extensions;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowCardConfigDto
    {
        public List<CowItemCardDto> ItemCards { get; set; }
    }
}
