/*
 * Upper-cases text with invariant rules so the result does not depend on the device culture; null
 * stays null.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Dranovex.Mobile.Application.Converters
{
	public class StringToUpperStringConverter : MvxValueConverter<string, string>
	{
		protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
		{
			return value?.ToUpperInvariant();
		}
	}
}
