/*
 * Maps each account menu option to the Android drawable resource id used as its icon in MvvmCross
 * bindings.
 */
namespace Dranovex.Mobile.Android.Converters
{
	using System;
	using System.Globalization;
	using MvvmCross.Converters;
	using Dranovex.Mobile.Application.ViewModels;
    using Resource = Dranovex.Mobile.Android.Resource;

	public class MyAccountMenuToDrawableId : MvxValueConverter<MyAccountOption, int>
	{
		/// <summary>
		/// The binding calls this on each update, and the switch returns the generated
		/// Resource.Drawable constant; for example, SignOut yields the id of ic_sign_out.
		/// </summary>
		protected override int Convert( MyAccountOption value, Type targetType, object parameter, CultureInfo culture )
		{
			// Options not listed map to 0, meaning no icon.
			switch (value)
			{
				case MyAccountOption.Feedback:
					return Resource.Drawable.ic_feedback;
				case MyAccountOption.SignOut:
					return Resource.Drawable.ic_sign_out;
				case MyAccountOption.Settings:
					return Resource.Drawable.ic_settings;
				default:
					return 0;
			}
		}
	}
}
