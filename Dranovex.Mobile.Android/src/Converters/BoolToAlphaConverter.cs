/*
 * Maps a bound bool to a view alpha. True gives full opacity; false gives the fade value from the
 * binding parameter, or 0.5 when no parameter is set.
 */
namespace Dranovex.Mobile.Android.Converters
{
	using System;
	using System.Globalization;
	using MvvmCross.Converters;

	public class BoolToAlphaConverter : MvxValueConverter<bool, float>
	{
		private const float DefaultAlpha = 0.5f;

		protected override float Convert( bool value, Type targetType, object parameter, CultureInfo culture )
		{
			// The parameter is parsed with the invariant culture, so "0.3" reads the same on every
			// device locale.
			var alpha = ( parameter == null ) ? DefaultAlpha : System.Convert.ToSingle( parameter, System.Globalization.CultureInfo.InvariantCulture );

			return ( value ) ? 1 : alpha;
		}
	}
}
