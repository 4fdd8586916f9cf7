/*
 * Returns true when the string is null, empty or whitespace only, and false when it has visible
 * text.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Dranovex.Mobile.Application.Converters
{
	public class StringToBoolConverter : MvxValueConverter<string, bool>
	{
		protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture) => string.IsNullOrWhiteSpace(value);
	}
}
