/*
 * Holds the changes recorded for one calf: an optional cow number, sex, sold and dead flags, and a
 * list of item changes.
 */
using System.Collections.Generic;

namespace Dranovex.Mobile.Data.Entities
{
    public class CalfChangeData
    {
        #region Properties

        public int? CowNumber { get; set; }

        public bool IsMale { get; set; }

        public bool IsSold { get; set; }

        public bool IsDead { get; set; }

        public IList<ItemChangeData> Items { get; set; }

        #endregion //Properties
    }
}
