using MvvmCross.Converters;
using System;
using System.Globalization;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Android;

namespace Dranovex.Mobile.Android.Converters
{
    /// <summary>
    /// Maps each More-menu option to its icon. The bool parameter picks the "_med" variant where
    /// one exists; Settings and Support have a single icon.
    /// </summary>
    public class OptionMenuToDrawableId : MvxValueConverter<MoreMenuOption, int>
    {
        protected override int Convert(MoreMenuOption value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be a boxed bool; null or any other type throws here.
            bool isMed = (bool)parameter;
            switch (value)
            {
                case MoreMenuOption.RefreshHerd:
                    return isMed ? Resource.Drawable.ic_herd_teal_med : Resource.Drawable.ic_herd_teal;
            }
            // Unlisted options yield 0, which is not a valid resource id.
            return default(int);
        }
    }
}
