/*
 * Maps a boolean to a text colour from the theme resolved at construction: black for true, the
 * theme's grey text colour for false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Android.Graphics;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Android;
using Dranovex.Mobile.Application.Themes.Interface;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class HospitalProtocolStatusColorConverter : MvxValueConverter<bool, Color>
    {
        private readonly ITheme _theme;

        public HospitalProtocolStatusColorConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture) => value ? _theme.Black.ToNativeColor() : _theme.GreyText.ToNativeColor();
    }
}
