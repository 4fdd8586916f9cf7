/*
 * Turns a timestamp into a relative "updated" label using the largest nonzero unit of time elapsed
 * since then.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Dranovex.Mobile.Application.Converters
{
    public class DateToStringConverter : MvxValueConverter<DateTimeOffset, string>
    {
        protected override string Convert(DateTimeOffset value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the components are checked, so 3 h 20 min uses the hours text with 3. Under a
            // minute, or a time in the future, gives the just-now text.
            var value1 = DateTimeOffset.Now.Subtract(value);
            if (value1.Days > 0)
                return string.Format(LocalizedResources.Dairy_UpdatedDays, value1.Days.ToString());

            if (value1.Hours > 0)
                return string.Format(LocalizedResources.Dairy_UpdatedHours, value1.Hours.ToString());

            return value1.Minutes > 0
                ? string.Format(LocalizedResources.Dairy_UpdatedMinutes, value1.Minutes.ToString())
                : LocalizedResources.Dairy_UpdatedJustNow;
        }
    }
}
