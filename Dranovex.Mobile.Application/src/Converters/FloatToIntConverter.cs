/*
 * Multiplies a float by an optional integer parameter (default 1) and rounds ties to even: 0.42
 * with 100 gives 42, and 2.5 alone gives 2.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Dranovex.Mobile.Application.Converters
{
	public class FloatToIntConverter : MvxValueConverter<float, int>
	{
		protected override int Convert(float value, Type targetType, object parameter, CultureInfo culture) =>
			System.Convert.ToInt32(value * (parameter != null ? System.Convert.ToInt32(parameter) : 1));
	}
}
