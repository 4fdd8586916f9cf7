using System;
using NodaTime;

namespace Dranovex.Models.TimeZone
{
    /// <summary>
    /// Places a calendar day in the dairy's time zone: the day of the given date, at local midnight there.
    /// </summary>
    public class TimeZoneHelper
    {
        private readonly DateTimeZone _zone;

        public TimeZoneHelper(string timeZoneId)
        {
            _zone = (string.IsNullOrEmpty(timeZoneId) ? null : DateTimeZoneProviders.Tzdb.GetZoneOrNull(timeZoneId)) ?? DateTimeZone.Utc;
        }

        public DateTimeOffset GetZonedDate(DateTime date) =>
            _zone.AtStartOfDay(LocalDate.FromDateTime(date)).ToDateTimeOffset();

        public DateTimeOffset GetZonedDate(DateTimeOffset date) => GetZonedDate(date.DateTime);
    }
}
