/*
 * Picks a row background color from an integer. Outside a list, odd values get GreyBackgroundRows
 * and even ones White, giving alternating stripes; in a list every value gets Wheat.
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
    public class PrevLactToColorConverter : MvxValueConverter<int, Color>
    {
        private readonly ITheme _theme;

        public PrevLactToColorConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
        }

        protected override Color Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isList = false;
            // Any parameter that is not a bool, including null, leaves isList false. For example,
            // value 3 with no parameter is odd and gets the grey row.
            if (parameter is bool)
            {
                isList = (bool)parameter;
            }

            if (!isList)
            {
                if (value % 2 != 0)
                {
                    return _theme.GreyBackgroundRows.ToNativeColor();
                }
                return _theme.White.ToNativeColor();
            }
            return _theme.Wheat.ToNativeColor();
        }
    }
}
