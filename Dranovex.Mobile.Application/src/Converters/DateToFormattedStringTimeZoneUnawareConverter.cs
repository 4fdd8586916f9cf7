/*
 * Formats a nullable date in its own stored offset, with no time-zone conversion. Null gives an
 * empty string, a string parameter is used as the format pattern, and anything else gives the
 * short date pattern.
 */
using System;
using Dranovex.Mobile.Application.Navigation;

namespace Dranovex.Mobile.Application.Converters
{
    using System.Globalization;
    using MvvmCross.Converters;

    public class DateToFormattedStringTimeZoneUnawareConverter : MvxValueConverter<DateTimeOffset?, string>
    {
        protected override string Convert(DateTimeOffset? date, Type targetType, object parameter, CultureInfo culture)
        {
            if (date == null)
                return string.Empty;

            if (!(parameter is string))
                return $"{date:d}";

            var format = (string)parameter;

            return date.Value.ToString(format);
        }
    }
}
