/*
 * Colors a quarter item label White when the flag is true and DarkGray when false. Both colors
 * come from the theme, resolved once from the MvvmCross container when the converter is built.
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
    public class QuarterItemLabelColorConverter : MvxValueConverter<bool, Color>
    {
        private readonly ITheme _theme;
        public QuarterItemLabelColorConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? _theme.White.ToNativeColor() : _theme.DarkGray.ToNativeColor();
        }
    }
}
