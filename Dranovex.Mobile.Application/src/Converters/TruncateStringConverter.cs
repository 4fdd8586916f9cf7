/*
 * Cuts text that is longer than the parameter's character limit and appends three dots.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Dranovex.Mobile.Application.Converters
{
    public class TruncateStringConverter : MvxValueConverter<string, string>
	{
		protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
		{
            if (parameter == null)
                return value;

            if (string.IsNullOrWhiteSpace(value))
                return string.Empty;

            // "abcdef" with a limit of 4 gives "abcd...", which is seven characters; text at or
            // under the limit is returned as is.
            var limit = System.Convert.ToInt32(parameter);
            if (value.Length <= limit)
                return value;

            return value.Substring(0, limit) + "...";
		}
	}
}
