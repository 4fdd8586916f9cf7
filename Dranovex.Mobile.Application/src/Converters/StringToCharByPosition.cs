/*
 * Picks one character by its 1-based position, given in the parameter: "ABC" with 2 gives "B", and
 * null or too-short text gives an empty string.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Dranovex.Mobile.Application.Converters
{
	public class StringToCharByPosition : MvxValueConverter<string, string>
	{
		protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
		{
			var position = System.Convert.ToInt32(parameter);

			return value != null && value.Length >= position ? value[position - 1].ToString() : string.Empty;
		}
	}
}
