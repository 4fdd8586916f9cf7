/*
 * Maps whether the next cow card can be shown to a drawable resource id: the normal arrow when
 * true, the disabled variant when false.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;


namespace Dranovex.Mobile.Android.Converters
{
    public class CanNextCowCardToDrawable : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            return value ? Resource.Drawable.next_cow_card : Resource.Drawable.next_cow_card_disabled;
        }
    }
}
