/*
 * Gives an event entry index label color from the theme: White when true, Black when false. The
 * theme is resolved once in the constructor from the MvvmCross container, so ITheme must be
 * registered first.
 */
using Android.Graphics;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Android;
using System;
using System.Globalization;
using Dranovex.Mobile.Application.Themes.Interface;

namespace Dranovex.Mobile.Android.Converters
{
    public class EventEntryItemToIndexLabelColorConverter : MvxValueConverter<bool, Color>
    {
        private readonly ITheme _theme;
        public EventEntryItemToIndexLabelColorConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? _theme.White.ToNativeColor() : _theme.Black.ToNativeColor();
        }
    }
}
