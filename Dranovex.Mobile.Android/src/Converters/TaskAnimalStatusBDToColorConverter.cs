/*
 * Picks a status colour for a protocol action. A to-do action dated before today is Persian red, a
 * completed one green and a saved one yellow. Anything else is blue, including a to-do action
 * dated today or later.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Android.Graphics;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Android;
using Dranovex.Mobile.Application.Themes.Interface;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class TaskAnimalStatusBDToColorConverter : MvxValueConverter<ProtocolAction, object>
    {
        private readonly ITheme _theme;

        public TaskAnimalStatusBDToColorConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        protected override object Convert(ProtocolAction value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.ActionStatus == ActionStatus.ToDo)
            {
                // Today's date at midnight is compared with the action's DateTime. An action at
                // 23:00 yesterday counts as overdue, while one at 08:00 today does not.
                if (DateTimeOffset.Now.Date > value.ActionDate.DateTime)
                {
                    return _theme.PersianRed.ToNativeColor();
                }
            }

            switch (value.ActionStatus)
            {
                case ActionStatus.Completed: return _theme.GreenTaskStatus.ToNativeColor();
                case ActionStatus.Save: return _theme.YellowTaskStatus.ToNativeColor();

                default: return _theme.BlueV2.ToNativeColor();
            }
        }
    }
}
