/*
 * Describes a dairy zone: its number, name, type, herd and premise codes, test-day source and
 * receive date, record processing center type, enabled flag, statistics and timestamps.
 */
using System;
using Dranovex.Models.Herd;
using Dranovex.Models.Ops;

namespace Dranovex.Mobile.Data.Entities
{
    public class Zone
    {
        public ulong Id { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public ulong DairyId { get; set; }

        public ulong TestDaySourceId { get; set; }

        public string ZoneName { get; set; }

        public int ZoneNumber { get; set; }

        public ZoneType ZoneType { get; set; }

        public string HerdCode { get; set; }

        public string PremiseId { get; set; }

        /// <summary>
        /// Nullable, so it stays null while no test day has been received.
        /// </summary>
        public DateTimeOffset? TestDayReceiveDate { get; set; }

        public DairyRecordProcessingCenterType DrpcType { get; set; }

        public bool IsEnabled { get; set; }

        /// <summary>
        /// A ZoneStats object of record counts; null until assigned.
        /// </summary>
        public ZoneStats Statistics { get; set; }

        public DateTimeOffset? UpdatedAt { get; set; }
    }
}
