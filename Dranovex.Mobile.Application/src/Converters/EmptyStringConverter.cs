/*
 * Replaces a null or blank value with the binding parameter's text and passes non-blank values
 * through.
 */
namespace Dranovex.Mobile.Application.Converters
{
	using System;
	using System.Globalization;
	using MvvmCross.Converters;

	public class EmptyStringConverter : MvxValueConverter<string, string>
	{
		protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
		{
            var replacement = System.Convert.ToString(parameter);

            // A null or blank parameter makes every result empty, whatever the value.
            if (string.IsNullOrWhiteSpace(replacement))
                return string.Empty;

            return string.IsNullOrWhiteSpace(value) ? replacement : value;
		}
	}
}
