/*
 * Groups meter performance for one dairy, zone, parlor, shift and report date into one averages
 * object and a per-pen list.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Parlor
{
    public class MeterPerformanceSummaryDto
    {
        public ulong DairyId { get; set; }

        public ulong ZoneId { get; set; }

        public ulong ParlorId { get; set; }

        public int ShiftNumber { get; set; }

        public DateTimeOffset ReportDate { get; set; }

        public MeterPerformanceAveragesDto MeterPerformanceAverages { get; set; }

        /// <summary>
        /// Neither reference is initialized here, so both stay null until assigned.
        /// </summary>
        public IList<MeterPerformancePerPenDto> MeterPerformancePerPens { get; set; }
    }
}
