/*
 * One timestamped dairy activity entry with its type, the acting user, the dairy id and a payload
 * typed only as object.
 */
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyActivityItemDto
    {
        public DateTimeOffset Time { get; set; }
        public DairyActivityType DairyActivityType { get; set; }
        public UserProfileDto User { get; set; }
        public object ActivityItem { get; set; }
        public ulong DairyId { get; set; }
    }
}
