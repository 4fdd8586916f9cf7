/*
 * Returns the localized string whose key is the binding parameter and ignores the bound value.
 * Binding back does nothing.
 */
namespace Dranovex.Mobile.Android.Converters
{
	using System;
	using System.Globalization;
	using System.Resources;
	using MvvmCross.Converters;
	using Dranovex.Mobile.Application;

	public class LocalizedResourceConverter : IMvxValueConverter
	{
		/// <summary>
		/// Built once and shared by every instance, over the LocalizedResources resource set.
		/// </summary>
		private static readonly ResourceManager ResourceManager = new ResourceManager(typeof(LocalizedResources));

		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
		{
			// A null or non-string parameter gives an empty string. The culture argument is not
			// passed on, so GetString uses the current UI culture.
			var key = parameter as string;
			if (key != null)
				return ResourceManager.GetString( key );

			return string.Empty;
		}

		/// <summary>
		/// DoNothing tells MvvmCross to leave the source property untouched.
		/// </summary>
		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
		{
			return MvxBindingConstant.DoNothing;
		}
	}
}
