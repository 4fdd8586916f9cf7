/*
 * Shows a dash for a null or empty phone number and otherwise formats it with
 * PhoneHelper.FormatPhoneNumber.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;
using Dranovex.Mobile.Application.Helpers;

namespace Dranovex.Mobile.Application.Converters
{
	public class PhoneNumberConverter : MvxValueConverter<string, string>
	{
		protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
		{
			return !string.IsNullOrEmpty(value) ? PhoneHelper.FormatPhoneNumber(value) : "-";
		}
	}
}
