/*
 * Gives a cell's text colour from its selection flag: white when true, black when false. The
 * native colour is returned boxed as object, and the theme is resolved from the MvvmCross
 * container at construction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Android;
using Dranovex.Mobile.Application.Themes.Interface;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class IsSelectedTextviewToCellColorConverter : MvxValueConverter<bool, object>
    {
        private readonly ITheme _theme;

        public IsSelectedTextviewToCellColorConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        protected override object Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? _theme.White.ToNativeColor() : _theme.Black.ToNativeColor();
        }
    }
}
