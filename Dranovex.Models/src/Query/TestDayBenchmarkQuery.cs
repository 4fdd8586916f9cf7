/*
 * Benchmark test day filters: lactation group, country and state arrays, breed, an optional herd
 * size range and an optional date range.
 */
using System;

namespace Dranovex.Models.Query
{
    public class TestDayBenchmarkQuery
    {
        /// <summary>
        /// Not nullable, so it is 0 unless set.
        /// </summary>
        public ushort LactationGroup { get; set; }
        public string[] Country { get; set; }
        public string[] State { get; set; }
        public string Breed { get; set; }      
        public uint? MinHerdSizeRange { get; set; }
        public uint? MaxHerdSizeRange { get; set; }
        public DateTimeOffset? FromDate { get; set; }
        public DateTimeOffset? ToDate { get; set; }

    }
}
