/*
 * Builds the cell background for a daily milk row. When the value at the column index given as
 * parameter is estimated, the cell gets a faint hatch pattern tinted by milking number; otherwise
 * it gets a flat color that alternates with milking parity. The theme and the current top activity
 * are resolved from MvvmCross at construction, and the activity's resources are read on each call.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Android;
using MvvmCross.Platforms.Android;
using System;
using System.Globalization;
using Dranovex.Mobile.Android;
using Dranovex.Mobile.Application.Themes.Interface;
using Dranovex.Mobile.Application.ViewModels;

namespace Dranovex.Mobile.Android.Converters
{
    public class EstimatedValueToHatchCrossConverter : MvxValueConverter<DailyMilkViewModel, Drawable>
    {
        private readonly ITheme _theme;
        private readonly IMvxAndroidCurrentTopActivity _topActivity;
        public EstimatedValueToHatchCrossConverter()
        {
            _theme = Mvx.IoCProvider.Resolve<ITheme>();
            _topActivity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>();
        }

        protected override Drawable Convert(DailyMilkViewModel dailyMilkViewModel, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter is the column index; Convert.ToInt32 turns a null parameter into 0.
            int index = System.Convert.ToInt32(parameter);
            if (dailyMilkViewModel.IsEstimated(index))
            {
                var bitmap = BitmapFactory.DecodeResource(_topActivity.Activity.Resources, Resource.Drawable.hatch_pattern);

                var drawable = new BitmapDrawable(_topActivity.Activity.Resources, bitmap);
                // Alpha 50 on the 0 to 255 scale keeps the hatch faint. Milkings 1 to 3 get their
                // own tint, and any other number falls to the fourth color.
                drawable.SetAlpha(50);
                switch (dailyMilkViewModel.Milking)
                {
                    case 1:
                        drawable.SetTint(_theme.MilkingFirst.ToNativeColor());
                        break;
                    case 2:
                        drawable.SetTint(_theme.MilkingSecond.ToNativeColor());
                        break;
                    case 3:
                        drawable.SetTint(_theme.MilkingThird.ToNativeColor());
                        break;
                    default:
                        drawable.SetTint(_theme.MilkingFourth.ToNativeColor());
                        break;
                }
                return drawable;
            }
            var colorDrawable = new ColorDrawable();

            // Column 0 alternates Loafer and Tana, and other columns alternate White and
            // GreyBackgroundRows. For example, Milking 3 in column 0 is odd and gets Tana.
            var color = index == 0 ?
                (dailyMilkViewModel.Milking % 2 == 0 ? _theme.Loafer.ToNativeColor() : _theme.Tana.ToNativeColor()) :
                (dailyMilkViewModel.Milking % 2 == 0 ? _theme.White.ToNativeColor() : _theme.GreyBackgroundRows.ToNativeColor());
            colorDrawable.Color = color;

            return colorDrawable;
        }
    }
}
