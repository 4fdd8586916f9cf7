/*
 * Converts an MvvmCross color into an Android Color. When the bound color is null, it parses the
 * parameter string instead, such as "#FF0000", and falls back to black.
 */
namespace Dranovex.Mobile.Android.Converters
{
	using System;
	using System.Globalization;
	using global::Android.Graphics;
	using MvvmCross.Converters;
	using MvvmCross.UI;
	using MvvmCross.Plugin.Color.Platforms.Android;

	public class MvxToNativeColorConverter : MvxValueConverter<MvxColor, Color>
	{
		protected override Color Convert( MvxColor value, Type targetType, object parameter, CultureInfo culture )
		{
			if ( value != null )
				return value.ToNativeColor();

			// A malformed color string makes Color.ParseColor throw.
			var strColor = parameter as string;
			if( strColor != null )
				return Color.ParseColor( strColor );

			return Color.Black;
		}
	}
}
