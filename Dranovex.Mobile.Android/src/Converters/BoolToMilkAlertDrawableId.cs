/*
 * Returns the selected milk alert icon's resource id for true and the unselected icon's id for
 * false, so a binding can switch the drawable.
 */
namespace Dranovex.Mobile.Android.Converters
{
	using System;
	using System.Globalization;
	using MvvmCross.Converters;
	using Resource = Dranovex.Mobile.Android.Resource;

	public class BoolToMilkAlertDrawableId : MvxValueConverter<bool, int>
	{
		protected override int Convert( bool value, Type targetType, object parameter, CultureInfo culture )
		{
			return (value) ? Resource.Drawable.ic_alert_milk_selected : Resource.Drawable.ic_alert_milk_unselected;
		}
	}
}
