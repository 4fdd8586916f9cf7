/*
 * Wraps the list of item entry definitions used for entering calf values.
 */
using System.Collections.Generic;

namespace Dranovex.Mobile.Data.Entities
{
    public class CalfValueEntryDefinition
    {
        #region Properties

        public IList<ItemEntryDefinition> Items { get; set; }

        #endregion //Properties
    }
}
