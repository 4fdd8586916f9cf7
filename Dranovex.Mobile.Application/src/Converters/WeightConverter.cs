/*
 * Converts weights in pounds to the user's measurement system for display, handling decimal and
 * int values. Any other type, including null, is returned unchanged.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;
using Dranovex.Mobile.Application.Extensions;

namespace Dranovex.Mobile.Application.Converters
{
	public class WeightConverter : MvxValueConverter
	{
		public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is decimal valueDecimal)
				// Morpheus API use only pounds
				return valueDecimal.WeightInUserSystem();
			else if (value is int valueInt)
				// Morpheus API use only pounds
				return valueInt.WeightInUserSystem();
			else
				return value;
		}
	}
}
