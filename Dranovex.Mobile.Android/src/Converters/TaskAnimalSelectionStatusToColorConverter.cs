/*
 * Colours a task animal row by its status: solid light green for the current row, the scanned
 * light-green background for scanned rows, and white otherwise. The native colour is returned
 * boxed from the theme resolved at construction.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Android.Graphics;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Android;
using Dranovex.Mobile.Application.Themes.Interface;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using static Dranovex.Mobile.Application.ViewModels.Tasks.TaskItemViewModel;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class TaskAnimalSelectionStatusToColorConverter : MvxValueConverter<StatusTaskRow, object>
    {
        private readonly ITheme _theme;

        public TaskAnimalSelectionStatusToColorConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        protected override object Convert(StatusTaskRow value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case StatusTaskRow.Current:
                    return _theme.LightGreenSolid.ToNativeColor();
                case StatusTaskRow.Scanned:
                    return _theme.ScannedLightGreenBackground.ToNativeColor();
            }
            // Reached by every StatusTaskRow value other than Current and Scanned.
            return _theme.White.ToNativeColor();
        }
    }
}
