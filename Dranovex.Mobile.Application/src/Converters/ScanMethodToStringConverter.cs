/*
 * Maps how an animal was identified to a localized worklist label. Barcode scans and spoken
 * numbers get their own texts, and every other IdentificationType value shows the tapped label.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Application.Converters
{
	public class ScanMethodToStringConverter : MvxValueConverter<IdentificationType, string>
	{
		protected override string Convert(IdentificationType value, Type targetType, object parameter, CultureInfo culture)
		{
			switch (value)
			{
				case IdentificationType.ScanBarcode:
					return LocalizedResources.Worklists_ScanType_Scanned;
				case IdentificationType.SpokenNumber:
					return LocalizedResources.Worklists_ScanType_Voice;
				default:
					return LocalizedResources.Worklists_ScanType_Tapped;
			}
		}
	}
}
