/*
 * Test day query with since and until dates, a lactation, an all-lactations flag and the herd
 * statuses to include.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Models.Query
{
    public class TestDaysQuery
    {
        /// <summary>
        /// If no list is passed, Include stays null, whereas HerdQueryConditions' parameterless
        /// constructor fills in three statuses.
        /// </summary>
        public TestDaysQuery(List<DairyCowHerdStatus> include = null)
        {
            Include = include;
        }

        public DateTimeOffset? SinceDate { get; set; }
        public DateTimeOffset? UntilDate { get; set; }
        public byte? Lactation { get; set; }
        public List<DairyCowHerdStatus> Include { get; set; }
        public bool AllLactations { get; set; }
    }
}
