/*
 * Wraps a list of ItemChangeData entries; the list is null until assigned.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    public class ItemsChangeData
    {
        public IList<ItemChangeData> Items { get; set; }
    }
}
