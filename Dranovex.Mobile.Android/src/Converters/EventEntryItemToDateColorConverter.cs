/*
 * Maps a boolean to a date colour from the theme resolved once from the MvvmCross container when
 * the converter is created: white for true, amber for false.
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
    public class EventEntryItemToDateColorConverter : MvxValueConverter<bool, Color>
    {
        private readonly ITheme _theme;

        public EventEntryItemToDateColorConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture) => value ? _theme.White.ToNativeColor() : _theme.Amber.ToNativeColor();
    }
}
