/*
 * Turns null, empty or whitespace-only strings into null for binding and passes any other string
 * through unchanged.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Dranovex.Mobile.Application.Converters
{
	public class EmptyStringToNullConverter : MvxValueConverter<string, string>
	{
		protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
		{
			return string.IsNullOrWhiteSpace(value) ? null : value;
        }
    }
}
