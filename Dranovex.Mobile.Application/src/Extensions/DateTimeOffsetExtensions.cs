/*
 * Formats dates for display. The format-string overloads either keep the stored offset or defer to
 * DateToFormattedStringConverter.SharedInstance for the current dairy's zone. The time-zone
 * overload builds a pattern from the user's 12/24-hour setting and swaps the date for a localized
 * today or yesterday label. CurrentLanguage supplies the user's language so GetClearFormat can
 * escape that label.
 */
using System;
using System.Globalization;
using MvvmCross;
using NodaTime;
using Dranovex.Mobile.Application.Converters;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.Extensions
{
	public static class DateTimeOffsetExtensions
	{
		internal class LanguageCulture
		{
			public const string France = "fr-CA";
			public const string Spanish = "es";
			public const string Italian = "it";
			public const string Russian = "ru";
			public const string Polish = "pl";
			public const string Chinese = "zh-CN";
			public const string Estonian = "et";
			public const string German = "de";
		}
		/// <summary>
		/// Any failure resolving the service, or a null anywhere in the user chain, yields an empty
		/// string.
		/// </summary>
		public static string CurrentLanguage {
			get {
				try {
					return Mvx.IoCProvider.Resolve<IMorpheusNavigationService>()?.CurrentUser?.User?.Details?.Language ?? string.Empty;
				} catch { 
					return string.Empty;
				}
			}
		}
		public static string ToString(this DateTimeOffset date, string format, bool timeZoneAware = false)
		{
			// The time-zone-aware path formats with the invariant culture, while the plain path
			// uses the current culture.
			return timeZoneAware ? DateToFormattedStringConverter.SharedInstance.Convert(date, typeof(string), format, CultureInfo.InvariantCulture) as string : date.ToString(format);
		}

		public static string ToString(this DateTimeOffset? date, string format, bool timeZoneAware = false)
		{
			return date == null ? string.Empty : date.Value.ToString(format, timeZoneAware);
		}

		public static string ToString(this DateTimeOffset date, DateTimeZone timeZone, bool withLabels = true, string userFormat = "", User user = null)
		{
            var format = UserViewModel.UseMilitaryTime ? AppResources.DateTimeWithoutYearFormat24H : AppResources.DateTimeWithoutYearFormat12H;
            var timeFormat = UserViewModel.UseMilitaryTime ? AppResources.TimeFormat24H : AppResources.TimeFormat12H;
            var convertedDateTime = Instant.FromDateTimeOffset(date).InZone(timeZone).ToDateTimeOffset();

            // Labels compare the full calendar date, so the same day number in another year does not
            // count as today or yesterday.
            if (withLabels)
            {
                var currentDateTime = Instant.FromDateTimeOffset(DateTimeOffset.Now).InZone(timeZone).ToDateTimeOffset();

                if (convertedDateTime.Date == currentDateTime.Date)
                    format = "\'" + GetClearFormat(LocalizedResources.Misc_Today, CurrentLanguage??string.Empty) + "' '<b>'" + timeFormat + "'</b>'";
                else if (convertedDateTime.Date == currentDateTime.AddDays(-1).Date)
                    format = "\'" + LocalizedResources.Misc_Yesterday + "' '<b>'" + timeFormat + "'</b>'";
            }
            else
            {
                // An empty userFormat leaves a leading space before the time.
                format = userFormat + " " + timeFormat;
            }

            return convertedDateTime.ToString(format);
		}
		static string GetClearFormat(string misc_Today, string language)
        {
			switch (language)
            {
				case LanguageCulture.France:
					// Escapes apostrophes in the label so they print instead of closing the quoted
					// text early.
					return misc_Today.Replace("'","\\'");
                default:
					return misc_Today;
			}
        }
	}

}
