/*
 * Counts a zone's records: active, cow, heifer, bull, inactive, dead and sold.
 */
namespace Dranovex.Mobile.Data.Entities
{
    public class ZoneStats
    {
        public int ActiveRecordCount { get; set; }

        public int CowRecordCount { get; set; }

        public int HeiferRecordCount { get; set; }

        public int BullRecordCount { get; set; }

        public int InactiveRecordCount { get; set; }

        public int DeadRecordCount { get; set; }

        public int SoldRecordCount { get; set; }
    }
}
