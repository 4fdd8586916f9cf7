/*
 * Herd query conditions: herd statuses to include, lactation, date and time zone settings, nested
 * event conditions, animal, pen and zone filters, a birth date range and item selections.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Models.Query
{
    public class HerdQueryConditions
    {
        /// <summary>
        /// A default query includes the Active, Dead and Sold statuses.
        /// </summary>
        public HerdQueryConditions()
        {
            Include = new List<DairyCowHerdStatus>()
            {
                DairyCowHerdStatus.Active,
                DairyCowHerdStatus.Dead,
                DairyCowHerdStatus.Sold
            };
        }
        /// <summary>
        /// This overload stores the caller's list as it is; passing null leaves Include null.
        /// </summary>
        public HerdQueryConditions(List<DairyCowHerdStatus> include)
        {
            Include = include;
        }
        public byte? Lactation { get; set; }
        public DateTimeOffset? SinceDate { get; set; }
        public DateTimeOffset? SessionDate { get; set; }
        public string TimeZone { get; set; }
        public List<DairyCowHerdStatus> Include { get; set; }
        /// <summary>
        /// Each instance gets its own new EventQueryConditions, so this is not null unless it is
        /// reassigned.
        /// </summary>
        public EventQueryConditions EventConditions { get; set; } = new EventQueryConditions();
        public bool AllLactations { get; set; }
        public AnimalType? AnimalType { get; set; }
        public ulong? PenId { get; set; }
        public ulong? ZoneId { get; set; }
        public bool ExcludeMales { get; set; }
        public DateTimeOffset? BornMinimumDate { get; set; }
        public DateTimeOffset? BornMaximumDate { get; set; }
        public string ItemConditions { get; set; }
        public List<string> ItemNames { get; set; }
    }
}
