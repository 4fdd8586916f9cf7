/*
 * Holds a system message with its text, type, format and a time window, and works out whether it
 * is pending, active or completed from the current UTC time.
 */
using System;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Data.Entities
{
    public class SystemMessage
    {
        public ulong Id { get; set; }

        public string Message { get; set; }

        public DateTimeOffset StartAt { get; set; }

        public DateTimeOffset EndAt { get; set; }

        public MessageType MessageType { get; set; }

        public MessageFormat MessageFormat { get; set; }

        /// <summary>
        /// Recomputed on every read, so the value changes as time passes without anything being
        /// set.
        /// </summary>
        public SystemMessageStatus Status => GetCurrentStatus();

        SystemMessageStatus GetCurrentStatus()
        {
            var now = DateTimeOffset.UtcNow;
            // Both comparisons are strict, so at exactly StartAt or EndAt the message counts as
            // Active; with StartAt 10:00 and EndAt 12:00, 09:59 gives Pending, 11:00 Active and
            // 12:01 Completed.
            return now < StartAt ? SystemMessageStatus.Pending : now > EndAt ? SystemMessageStatus.Completed : SystemMessageStatus.Active;
        }
    }
}
