/*
 * Describes a system message and works out its status from the clock on each read of Status, so
 * the same object can report different statuses over time.
 */
using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class SystemMessageDto {
        public ulong Id { get; set; }
        public string Message { get; set; }
        public DateTimeOffset StartAt { get; set; }
        public DateTimeOffset EndAt { get; set; }
        public SystemMessageType MessageType { get; set; }
        public SystemMessageFormat MessageFormat { get; set; }
        public SystemMessageStatus Status => GetCurrentStatus();
        public bool IsDeleted { get; set; }

        /// <summary>
        /// A deleted message stays Deleted whatever its dates are. Otherwise the window is
        /// inclusive at both ends: with StartAt 10:00 and EndAt 12:00 UTC, 09:59 gives Pending,
        /// 12:00 gives Active and 12:01 gives Expired. DateTimeOffset compares instants, so offsets
        /// do not change the result.
        /// </summary>
        private SystemMessageStatus GetCurrentStatus() {
            if(IsDeleted) {
                return SystemMessageStatus.Deleted;
            }

            var now = DateTimeOffset.UtcNow;

            if(now >= StartAt && now <= EndAt) {
                return SystemMessageStatus.Active;
            } else if(now < StartAt) {
                return SystemMessageStatus.Pending;
            }

            return SystemMessageStatus.Expired;
        }
    }
}
