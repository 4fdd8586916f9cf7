/*
 * Dairy setting value for the herd health summary insight: GetSettingKey returns the fixed key,
 * and the properties hold the cow and heifer event codes, an optional health index threshold, and
 * the same benchmark filters as BenchmarkSettings.
 */
using System.Collections.Generic;

namespace Dranovex.Models.Ops.DairySetting
{
    public class HerdHealthSummary : IDairySettingValue
    {
        public const string SettingKey = "Dranovex.Insights.HerdHealthSummary";
        public string GetSettingKey() { return SettingKey; }

        public IList<int> CowEventCodes { get; set; }
        public IList<int> HeiferEventCodes { get; set; }
        public int? HealthIndexThreshold { get; set; }

        public List<string> Countries { get; set; }
        public List<string> States { get; set; }
        public string Breed { get; set; }
        public int HerdSizeRangeMin { get; set; }
        public int HerdSizeRangeMax { get; set; }
    }
}
