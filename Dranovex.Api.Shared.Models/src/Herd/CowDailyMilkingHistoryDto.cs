/*
 * Holds one milk date within a cow's lactation, together with the milkings recorded on that date.
 */
using System;
using System.Collections.Generic;
using Dranovex.Api.Shared.Models.Ops;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowDailyMilkingHistoryDto
    {
        public ulong Id { get; set; }
        public ulong DairyCowId { get; set; }
        public byte Lactation { get; set; }
        /// <summary>
        /// Starts as an empty list, so it is not null unless a caller sets it to null.
        /// </summary>
        public IList<CowMilkingDto> Milkings { get; set; } = new List<CowMilkingDto>();
        public DateTimeOffset MilkDate { get; set; }
    }
}
