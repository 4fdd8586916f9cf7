/*
 * Shows a view only while a bound count is positive.
 */
namespace Dranovex.Mobile.Android.Converters
{
	using System;
	using System.Globalization;
	using global::Android.Views;
	using MvvmCross.Converters;

	public class IntToViewStateConverter : MvxValueConverter<int, ViewStates>
	{
		protected override ViewStates Convert( int value, Type targetType, object parameter, CultureInfo culture )
		{
			if ( value > 0 )
				return ViewStates.Visible;

			// For zero or negative counts, a "gone" parameter in any letter case removes the view
			// from layout. Otherwise the view is made invisible and keeps its space.
			if ( parameter != null && parameter.ToString().Equals("gone", StringComparison.InvariantCultureIgnoreCase))
				return ViewStates.Gone;
			else
				return ViewStates.Invisible;
		}
	}
}
