/*
 * Shows a view when the bound string has non-whitespace text. For null, empty or whitespace text
 * the view is Gone if the parameter reads "gone" in any letter case, and Invisible otherwise.
 */
using Android.Views;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Dranovex.Mobile.Android.Converters
{
    public class StringToViewStateConverter : MvxValueConverter<string, ViewStates>
    {
        protected override ViewStates Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!string.IsNullOrWhiteSpace(value))
                return ViewStates.Visible;

            return parameter != null && parameter.ToString().Equals("gone", StringComparison.InvariantCultureIgnoreCase)
                ? ViewStates.Gone : ViewStates.Invisible;
        }
    }
}
