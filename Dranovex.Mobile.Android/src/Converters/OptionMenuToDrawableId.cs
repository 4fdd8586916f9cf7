/*
 * Maps each more-menu option to a drawable resource id, and the binding parameter selects the
 * medium-size variant for options that have one. Settings and Support ignore that flag, and an
 * option not listed returns 0.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Android;

namespace Dranovex.Mobile.Android.Converters
{
    public class OptionMenuToDrawableId : MvxValueConverter<MoreMenuOption, int>
    {
        protected override int Convert(MoreMenuOption value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be a boxed bool, because the direct cast throws for null or any
            // other type; every binding to this converter has to supply it.
            bool isMed = (bool)parameter;
            switch (value)
            {
                case MoreMenuOption.SyncHerd:
                    return isMed ? Resource.Drawable.ic_herd_teal_med : Resource.Drawable.ic_herd_teal;
                case MoreMenuOption.Info:
                    return isMed ? Resource.Drawable.ic_info_orange_med : Resource.Drawable.ic_info_orange;
                case MoreMenuOption.Settings:
                    return Resource.Drawable.ic_settings;
                case MoreMenuOption.LoginDetails:
                    return isMed ? Resource.Drawable.ic_cow_person_teal_med : Resource.Drawable.ic_cow_person_teal;
                case MoreMenuOption.How_To_Use_The_App:
                    return isMed ? Resource.Drawable.ic_shepherd_mold_commoner_med : Resource.Drawable.ic_shepherd_mold_commoner;
                case MoreMenuOption.Support:
                    return Resource.Drawable.ic_teat_cups;
            }
            return default(int);
        }
    }
}
