/*
 * Turns an overdue flag into a task icon: true shows the overdue drawable, false the current-task
 * days drawable.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using MvvmCross.Converters;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class TaskDateStatusToDrawable : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            {
                return Resource.Drawable.ic_task_overdue;
            }
            // No date is checked here; the caller works out the flag.
            return Resource.Drawable.ic_currenttask_days;
        }
    }
}
