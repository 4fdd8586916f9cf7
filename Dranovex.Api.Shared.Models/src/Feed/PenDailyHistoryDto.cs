/*
 * One day's record for a pen in a zone; ReportDate is a plain DateTime, unlike the DateTimeOffset
 * audit fields, and the row holds the average pen count and total dry matter per head.
 */
using System;
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Feed {
    public class PenDailyHistoryDto : IEntity, IUpdateableEntity, ICreateableEntity {
        public ulong Id { get; set; }
        public ulong ZoneId { get; set; }
        public ulong FeedPenId { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTime ReportDate { get; set; }
        public double AveragePenCount { get; set; }
        public double TotalDryMatterPerHead { get; set; }
    }
}
