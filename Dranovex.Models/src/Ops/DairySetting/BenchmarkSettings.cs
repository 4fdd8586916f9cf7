/*
 * Dairy setting value for insights benchmarks: GetSettingKey returns the fixed key, and the
 * properties hold the country, state, breed and herd-size filters.
 */
using System.Collections.Generic;

namespace Dranovex.Models.Ops.DairySetting
{
    public class BenchmarkSettings : IDairySettingValue
    {
        public const string SettingKey = "Dranovex.Insights.Benchmarks";
        public string GetSettingKey() { return SettingKey;}
        
        public List<string> Countries { get; set; }
        public List<string> States { get; set; }
        public string Breed { get; set; }
        public int HerdSizeRangeMin { get; set; }
        public int HerdSizeRangeMax { get; set; }
    }
}
