/*
 * Chooses between two check drawables from a progress value, treating 1 or above as done.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using MvvmCross.Converters;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class ProgressToDrawableCoverter : MvxValueConverter<float, int>
    {
        protected override int Convert(float value, Type targetType, object parameter, CultureInfo culture)
        {
            // NaN fails this comparison and so shows the progress check.
            if (value < 1f)
            {
                // Any fraction short of 1, such as 0.99, gives the unfinished check; negative
                // values do too.
                return Resource.Drawable.no_progress_check;
            }
            return Resource.Drawable.progress_check;
        }
    }
}
