/*
 * Turns an action status into a native Android background colour taken from the theme that
 * MvvmCross resolves at construction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Android.Graphics;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Android;
using Dranovex.Mobile.Application.Themes.Interface;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class TaskAnimalStatusToBackgroundColorConverter : MvxValueConverter<ActionStatus, object>
    {
        /// <summary>
        /// Resolved once in the constructor, so ITheme must be registered in the IoC container
        /// before the converter is built.
        /// </summary>
        private readonly ITheme _theme;

        public TaskAnimalStatusToBackgroundColorConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        /// <summary>
        /// The result is boxed as object; each branch returns an Android Color built from the
        /// theme.
        /// </summary>
        protected override object Convert(ActionStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case ActionStatus.ToDo:
                    return _theme.Whisper.ToNativeColor();
                case ActionStatus.Completed:
                {
                    return _theme.LightGreenSolid.ToNativeColor();
                }
                // Save and any unlisted status share the MidGreen background.
                case ActionStatus.Save:
                default:
                    return _theme.MidGreen.ToNativeColor();
            }
        }
    }
}
