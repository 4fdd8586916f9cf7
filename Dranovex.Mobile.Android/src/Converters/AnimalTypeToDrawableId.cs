/*
 * Maps a bound CowType to the drawable resource id of its animal-type icon. Any value that is not
 * a CowType, null included, returns 0, meaning no resource.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using MvvmCross.Converters;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class AnimalTypeToDrawableId : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is CowType cow)
            {
                return GetImageByCowType(cow);
            }

            return 0;
        }

        private int GetImageByCowType(CowType cowType)
        {
            switch (cowType)
            {
                case CowType.Bull:
                    return Resource.Drawable.ic_type_bull;
                case CowType.Cow:
                    return Resource.Drawable.ic_type_cow_2;
                case CowType.Heifer:
                    return Resource.Drawable.ic_type_heifer;
                // Any CowType other than Bull, Cow or Heifer gets ic_type_cow, which is a
                // different icon from the ic_type_cow_2 used for Cow.
                default:
                    return Resource.Drawable.ic_type_cow;
            }
        }
    }
}
