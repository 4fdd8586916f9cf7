/*
 * Checks that the trimmed text exactly matches a zone ID from the NodaTime TZDB location list;
 * null and blank values pass.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using NodaTime.TimeZones;

namespace Dranovex.Api.Shared.Validation
{
    public class TimeZoneAttribute : ValidationAttribute
    {
        private readonly List<string> _timeZones;

        public TimeZoneAttribute()
        {
            // The ID list is built once per attribute instance from the location entries, not from
            // the full set of zone IDs.
            _timeZones = TzdbDateTimeZoneSource.Default.ZoneLocations.Select(tz => tz.ZoneId).ToList();
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null) return ValidationResult.Success;

            var timeZoneValue = value.ToString().Trim();
            if (string.IsNullOrEmpty(timeZoneValue)) return ValidationResult.Success;

            // The comparison is ordinal and case-sensitive, so a lower-cased ID fails.
            return _timeZones.Any(tz => tz == timeZoneValue) ? ValidationResult.Success : new ValidationResult("Invalid time zone ID.");
        }
    }
}
