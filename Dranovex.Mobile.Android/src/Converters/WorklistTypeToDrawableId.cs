/*
 * Maps a worklist type to its icon resource id, and the parameter chooses between a gray and an
 * orange variant. Types without their own case use the warning icon.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Android.Converters
{
    public class WorklistTypeToDrawableId : MvxValueConverter<WorklistType, int>
    {
        protected override int Convert(WorklistType value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any bool parameter, true or false alike, selects the gray icons, because only
            // HasValue is checked. A null or non-bool parameter gives orange, so Heat with false
            // still gives ic_rosette_simple_gray.
            bool? originalView = parameter as bool?;

            switch (value)
            {
                case WorklistType.Delete:
                    return originalView.HasValue ? Resource.Drawable.ic_dead_simple_gray : Resource.Drawable.ic_dead_orange;
                case WorklistType.BodyConditionScore:
                    return originalView.HasValue ? Resource.Drawable.ic_activity_simple_gray : Resource.Drawable.ic_activity_orange;
                case WorklistType.Dry:
                    return originalView.HasValue ? Resource.Drawable.ic_drop_simple_gray : Resource.Drawable.ic_drop_orange;
                case WorklistType.Heat:
                    return originalView.HasValue ? Resource.Drawable.ic_rosette_simple_gray : Resource.Drawable.ic_rosette_orange;
                default:
                    return originalView.HasValue ? Resource.Drawable.ic_warning_simple_gray : Resource.Drawable.ic_warning_orange;
            }
        }
    }
}
