/*
 * Groups a dairy's activity items under one activity date, tagged with the dairy id.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyActivityDto
    {
        public ulong DairyId { get; set; }
        public DateTimeOffset ActivityDate { get; set; }
        public List<DairyActivityItemDto> Items { get; set; }
    }
}
