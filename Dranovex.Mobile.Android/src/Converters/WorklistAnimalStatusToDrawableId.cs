/*
 * Shows the blue cow icon when the animal has any status other than CheckUp, and the gray icon
 * when the status is null or CheckUp.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Android.Converters
{
    public class WorklistAnimalStatusToDrawableId : MvxValueConverter<ChangeStatus?, int>
    {
        protected override int Convert(ChangeStatus? value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.HasValue && value != ChangeStatus.CheckUp)
                return Resource.Drawable.ic_cow_simple_blue;
            return Resource.Drawable.ic_cow_simple_gray;
        }
    }
}
