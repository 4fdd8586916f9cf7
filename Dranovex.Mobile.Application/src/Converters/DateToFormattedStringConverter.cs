/*
 * Formats a nullable date for binding after moving it into the current dairy's time zone. When no
 * dairy is selected, it uses the device's system zone. SharedInstance lets code outside bindings
 * reuse the converter.
 */
using System;
using System.Globalization;
using MvvmCross;
using MvvmCross.Converters;
using NodaTime;
using Dranovex.Mobile.Application.Navigation;

namespace Dranovex.Mobile.Application.Converters
{
	public class
		DateToFormattedStringConverter : MvxValueConverter<DateTimeOffset?, string>
	{
		readonly IMorpheusNavigationService _navigationService;

		public DateToFormattedStringConverter(IMorpheusNavigationService navigationService)
		{
			_navigationService = navigationService;
		}

		protected override string Convert(DateTimeOffset? date, Type targetType, object parameter, CultureInfo culture)
		{
			if (date == null)
				return string.Empty;

			var dateTimeZone = GetTargetTimeZone();

			// The instant stays the same and only the offset changes, so 14:30+00:00 shown in a
			// -05:00 zone prints as 09:30.
			var dateTimeOffset = Instant.FromDateTimeOffset(date.Value).InZone(dateTimeZone).ToDateTimeOffset();

			// Without a string pattern, the short date pattern of the thread's current culture is
			// used rather than the culture argument.
			if (!(parameter is string))
				return $"{dateTimeOffset:d}";

			var format = (string)parameter;

			return dateTimeOffset.ToString(format, culture);
		}

		DateTimeZone GetTargetTimeZone()
		{
			return _navigationService.CurrentDairy == null ? DateTimeZoneProviders.Tzdb.GetSystemDefault() : _navigationService.CurrentDairy.TimeZone;
		}

		public static DateToFormattedStringConverter SharedInstance { get; } = new DateToFormattedStringConverter(Mvx.IoCProvider.Resolve<IMorpheusNavigationService>());
	}
}
