/*
 * One cow's row of stored items: id, name, number, herd status and pen, with item values keyed by
 * an int.
 */
using Dranovex.Models.Herd;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class SelectStoredItemsDto
    {
        public ulong Id { get; set; }
        public string CowName { get; set; }
        public int CowNumber { get; set; }
        public int HerdStatus { get; set; }
        public IDictionary<int, StoredItemDto> Items { get; set; }
        public int PenNumber { get; set; }
    }
}
