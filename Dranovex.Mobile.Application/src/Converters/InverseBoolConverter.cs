/*
 * Negates a boolean for bindings that need the opposite of a view-model flag.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Dranovex.Mobile.Application.Converters
{
	public class InverseBoolConverter : MvxValueConverter<bool, bool>
	{
		protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture) => !value;
	}
}
