using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using MvvmCross.Converters;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class TaskResumeToDrawableConverter : MvxValueConverter<ActionStatus, int>
    {
        protected override int Convert(ActionStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                // There is no required flag or date here; only the status decides.
                case ActionStatus.ToDo:
                    return Resource.Drawable.ic_checkbox_empty;
                case ActionStatus.Completed:
                {
                    return Resource.Drawable.ic_checkbox_asterisk;
                }
                case ActionStatus.Save:
                    return Resource.Drawable.ic_checkbox_asterisk;
                default:
                    // Any status not listed reaches the green check rather than the empty box.
                    return Resource.Drawable.ic_checkbox_green_check;
            }
        }
    }
}
