/*
 * Pairs a section name with its list of cow items. Both properties are set only in the constructor
 * and have no setters.
 */
using System.Collections.Generic;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Domain.Models
{
    public class CowItemSection
    {
        public CowItemSection(string name, IList<CowItem> items)
        {
            Name = name;
            Items = items;
        }

        public string Name { get; }
        public IList<CowItem> Items { get; }
    }
}
