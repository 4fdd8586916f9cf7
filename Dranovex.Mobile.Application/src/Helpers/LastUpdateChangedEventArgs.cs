/*
 * Event data carrying an optional last-update timestamp and a NodaTime time zone, both fixed at
 * construction.
 */
using System;
using NodaTime;

namespace Dranovex.Mobile.Application.Helpers
{
    public class LastUpdateChangedEventArgs : EventArgs
    {
        public LastUpdateChangedEventArgs(DateTimeOffset? timestamp, DateTimeZone timezone)
        {
            Timestamp = timestamp;
            Timezone = timezone;
        }

        public DateTimeOffset? Timestamp { get; }
        public DateTimeZone Timezone { get; }
    }
}
