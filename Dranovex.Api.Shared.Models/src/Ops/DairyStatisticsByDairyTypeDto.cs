/*
 * Dairy count for one dairy type; the description comes from the enum's ToString.
 */
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyStatisticsByDairyTypeDto
    {
        public DairyType DairyType { get; set; }
        public string DairyTypeDescription => DairyType.ToString();
        public long DairyCount { get; set; }
    }
}
