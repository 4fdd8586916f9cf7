/*
 * Maps a task type to its icon: treatment and sampling have their own drawables, all other types
 * the default task icon.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using MvvmCross.Converters;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class TaskTypeToDrawableBackdrop : MvxValueConverter<AnimalTaskType, int>
    {
        protected override int Convert(AnimalTaskType value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the type is used; unlike the converter that takes a protocol action, no overdue
            // icon can appear here.
            switch (value)
            {
                case AnimalTaskType.Treatment: return Resource.Drawable.ic_type_treatment;
                case AnimalTaskType.Sampling: return Resource.Drawable.ic_type_sample;
                default: return Resource.Drawable.ic_task_reg_default;
            }
        }
    }
}
