/*
 * Turns a bound bool into a view visibility. True always shows the view, and false hides it.
 */
namespace Dranovex.Mobile.Android.Converters
{
	using System;
	using System.Globalization;
	using global::Android.Views;
	using MvvmCross.Converters;

	public class BoolToViewStateConverter : MvxValueConverter<bool, ViewStates>
	{
		protected override ViewStates Convert( bool value, Type targetType, object parameter, CultureInfo culture )
		{
			// The parameter "gone" is matched in any letter case, and it makes false remove the
			// view from layout. Without it the view stays invisible but keeps its space.
			if ( parameter != null && parameter.ToString().ToLower().Equals( "gone" ) )
			{
				return ( value ) ? ViewStates.Visible : ViewStates.Gone;
			}

			return ( value ) ? ViewStates.Visible : ViewStates.Invisible;
		}
	}
}
