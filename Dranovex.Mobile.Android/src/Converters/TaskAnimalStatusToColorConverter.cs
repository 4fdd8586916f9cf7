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
    public class TaskAnimalStatusToColorConverter : MvxValueConverter<ActionStatus, object>
    {
        /// <summary>
        /// Set once in the constructor from the MvvmCross IoC container, so ITheme must be
        /// registered before this converter is built.
        /// </summary>
        private readonly ITheme _theme;

        public TaskAnimalStatusToColorConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        protected override object Convert(ActionStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case ActionStatus.ToDo:
                    return _theme.DarkCerulean.ToNativeColor();
                case ActionStatus.Completed:
                case ActionStatus.Save:
                    return _theme.MidGreen.ToNativeColor();
            }

            // Statuses not listed share the Completed and Save colour.
            return _theme.MidGreen.ToNativeColor();
        }
    }
}
