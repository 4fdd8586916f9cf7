/*
 * Colors an event entry index background Cyan when the flag is true and VeryLightGray when false.
 * The theme comes from the MvvmCross container in the constructor, so ITheme must be registered
 * before a binding creates this converter.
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
    public class EventEntryItemToIndexColorConverter : MvxValueConverter<bool, Color>
    {
        private readonly ITheme _theme;
        public EventEntryItemToIndexColorConverter() 
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? _theme.Cyan.ToNativeColor() : _theme.VeryLightGray.ToNativeColor();
        }
    }
}
