/*
 * Picks the checkbox drawable for a task item: required tasks show the green check, others an
 * empty or asterisk box by status.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using MvvmCross.Converters;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class TaskBackdropStatusToDrawableConverter : MvxValueConverter<TaskItemViewModel, int>
    {
        protected override int Convert(TaskItemViewModel value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.IsRequired)
            {
                return Resource.Drawable.ic_checkbox_green_check;
            }
            switch (value.TaskStatus)
            {
                case ActionStatus.ToDo:
                    return Resource.Drawable.ic_checkbox_empty;
                // Completed and Save both give the asterisk box, so the two cannot be told apart
                // here.
                case ActionStatus.Completed:
                {
                    return Resource.Drawable.ic_checkbox_asterisk;
                }
                case ActionStatus.Save:
                    return Resource.Drawable.ic_checkbox_asterisk;
                default:
                    // Unlike the resume converter, unlisted statuses fall back to an empty box
                    // here.
                    return Resource.Drawable.ic_checkbox_empty;
            }
        }
    }
}
