/*
 * Maps a worklist animal's change status to a native color, in one of three modes set by the
 * parameter. Modes 1 and 2 only check whether the status is set and other than CheckUp, and pick
 * between two theme colors each. Without a parameter the color follows the status itself. The
 * result is returned boxed as object.
 */
using Android.Graphics;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Android;
using System;
using System.Globalization;
using Dranovex.Mobile.Application.Themes.Interface;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Android.Converters
{
    public class WorklistAnimalStatusToColorConverter : MvxValueConverter<ChangeStatus?, object>
    {
        private readonly ITheme _theme;

        public WorklistAnimalStatusToColorConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        protected override object Convert(ChangeStatus? value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing parameter becomes -1, which selects the status mode. For example,
            // parameter 2 with status Done gives LightAtlantis, and with null or CheckUp it gives
            // VeryLightGray.
            int paramValue = parameter != null ? System.Convert.ToInt32(parameter) : -1;

            if (paramValue == 1)
                return value.HasValue && value != ChangeStatus.CheckUp ? _theme.Atlantis.ToNativeColor() : _theme.DarkCerulean.ToNativeColor();
            else if (paramValue == 2)
                return value.HasValue && value != ChangeStatus.CheckUp ? _theme.LightAtlantis.ToNativeColor() : _theme.VeryLightGray.ToNativeColor();

            if (value == null || (value == ChangeStatus.CheckUp))
                return _theme.White.ToNativeColor();

            // Pending and PendingAction share a color, as do Error and ErrorPreCorrection. Any
            // status not listed falls through to White.
            switch (value)
            {
                case ChangeStatus.Done:
                    return _theme.Whisper.ToNativeColor();
                case ChangeStatus.Pending:
                case ChangeStatus.PendingAction:
                    return _theme.GlacierBlue.ToNativeColor();
                case ChangeStatus.Error:
                case ChangeStatus.ErrorPreCorrection:
                    return _theme.PacificBlue.ToNativeColor();
                case ChangeStatus.Synced:
                    return _theme.MidGreen.ToNativeColor();
            }

            return _theme.White.ToNativeColor();
        }
    }
}
