using MvvmCross.Converters;
using System;
using System.Globalization;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Android.Converters
{
    /// <summary>
    /// Worklist icon per type. Any bool parameter gives the grey variant and no parameter the
    /// orange one.
    /// </summary>
    public class WorklistTypeToDrawableId : MvxValueConverter<WorklistType, int>
    {
        protected override int Convert(WorklistType value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the presence of a bool counts, not its value: false also selects grey.
            bool? originalView = parameter as bool?;

            switch (value)
            {
                // Unlisted types get the warning icon.
                default:
                    return originalView.HasValue ? Resource.Drawable.ic_warning_simple_gray : Resource.Drawable.ic_warning_orange;
            }
        }
    }
}
