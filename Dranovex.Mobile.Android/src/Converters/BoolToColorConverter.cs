/*
 * Picks a background color for a bool, where the binding parameter names which of four color pairs
 * to use. Each result is the theme color turned into a native Android color. A null or
 * unrecognised parameter keeps the default of white.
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
    public class BoolToColorConverter : MvxValueConverter<bool, Color>
    {
        private const string BatchEntryCase = "EntryItem";
        private const string WorklistCase = "ProcessWorklistChanges";
        private const string EditItemCase = "EditItem";
        private const string IsNeededCase = "IsNeeded";
        /// <summary>
        /// Resolved from the MvvmCross IoC container in the constructor, so ITheme must be
        /// registered before any binding creates this converter.
        /// </summary>
        private readonly ITheme _theme;

        public BoolToColorConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        protected override Color Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            Color backgroundColor = _theme.White.ToNativeColor();

            if (parameter == null)
                return backgroundColor;

            // The parameter's ToString() text is compared case-sensitively with the constants
            // above. EntryItem and ProcessWorklistChanges use the same two colors with opposite
            // meaning: true gives LightGray for EntryItem but MidGreen for ProcessWorklistChanges.
            switch (parameter.ToString())
            {
                case BatchEntryCase:
                    backgroundColor = value ? _theme.LightGray.ToNativeColor() : _theme.MidGreen.ToNativeColor();
                    break;
                case WorklistCase:
                    backgroundColor = value ? _theme.MidGreen.ToNativeColor() : _theme.LightGray.ToNativeColor();
                    break;
                case EditItemCase:
                    backgroundColor = value ? _theme.EditItemLightGreen.ToNativeColor() : _theme.White.ToNativeColor();
                    break;
                case IsNeededCase:
                    backgroundColor = value ? _theme.GreenTotal.ToNativeColor() : _theme.PersianRed.ToNativeColor();
                    break;
            }

            return backgroundColor;
        }


    }
}
