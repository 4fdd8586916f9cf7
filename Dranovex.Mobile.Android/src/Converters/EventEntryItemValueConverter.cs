/*
 * Shows an event entry value in black when the flag is true and gray when false, using fixed
 * Android colors rather than the theme.
 */
using Android.Graphics;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Dranovex.Mobile.Android.Converters
{
    public class EventEntryItemValueConverter : MvxValueConverter<bool, Color>
    {
        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
                return Color.Black;
            return Color.Gray;
        }
    }
}
