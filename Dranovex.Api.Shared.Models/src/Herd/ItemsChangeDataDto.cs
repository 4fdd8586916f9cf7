/*
 * Wraps a list of item changes so they travel as one body.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ItemsChangeDataDto
    {
        public IList<ItemChangeDataDto> Items { get; set; }
    }
}
