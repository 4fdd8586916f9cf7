/*
 * Maps a pill's selected flag to a colour from the theme resolved at construction: white when
 * true, aqua green when false. Only the constructor assigns the theme field.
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
    public class PillSelectedColorConverter : MvxValueConverter<bool, Color>
    {
        private ITheme _theme;

        public PillSelectedColorConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture) => value ? _theme.White.ToNativeColor() : _theme.AquaGreen.ToNativeColor();
    }
}
