/*
 * Gives true when the value equals a boxed int parameter. With any other parameter, such as the
 * string "2", it gives true when the value is nonzero.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Dranovex.Mobile.Application.Converters
{
	public class IntToBoolConverter : MvxValueConverter<int, bool>
	{
		protected override bool Convert(int value, Type targetType, object parameter, CultureInfo culture)
		{
            if (parameter is int selection)
                return value == selection;
            return value != 0;
        }
    }
}
