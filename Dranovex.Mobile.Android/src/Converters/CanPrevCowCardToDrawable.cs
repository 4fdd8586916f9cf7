/*
 * Maps whether the previous cow card can be shown to a drawable resource id: the normal arrow when
 * true, the disabled variant when false.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Dranovex.Mobile.Android.Converters
{
    public class CanPrevCowCardToDrawable : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? Resource.Drawable.prev_cow_card : Resource.Drawable.prev_cow_card_disabled;
        }
    }
}
