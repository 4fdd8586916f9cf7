/*
 * Maps each pen correction option to the drawable resource id of its icon. Only four options are
 * handled; any other value returns 0, which is not a valid resource id, so a new option needs its
 * own case here to show an icon.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Android;

namespace Dranovex.Mobile.Android.Converters
{
    public class PenCorrectionItemToDrawableId : MvxValueConverter<PenCorrectionOption,  int>
    {
        protected override int Convert(PenCorrectionOption value, Type targetType, object parameter, CultureInfo culture)
        {
            switch(value)
            {
                case PenCorrectionOption.HealthIssue:
                    return Resource.Drawable.ic_first_aid_red;
                case PenCorrectionOption.Id_Correction:
                    return Resource.Drawable.ic_tag_red;
                case PenCorrectionOption.New_Event:
                    return Resource.Drawable.ic_custom_event;
                case PenCorrectionOption.Better_Judgement:
                    return Resource.Drawable.ic_fall_red;
            }
            return default(int);
        }
    }
}
