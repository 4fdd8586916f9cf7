/*
 * Chooses a task-list icon for a protocol action. A to-do action dated before today gets the
 * overdue icon, a completed one the done icon and a saved one the saved icon. Any other status
 * gets the default icon.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using MvvmCross.Converters;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Models.Herd;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class TaskStatusToDrawable : MvxValueConverter<ProtocolAction, int>
    {
        protected override int Convert(ProtocolAction value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value.ActionStatus == ActionStatus.ToDo)
            {
                // An action dated any time today is not overdue, because today's midnight is not
                // later than it.
                if (DateTimeOffset.Now.Date > value.ActionDate.DateTime)
                {
                    return Resource.Drawable.ic_task_overdue;
                }
            }

            switch (value.ActionStatus)
            {
                case ActionStatus.Completed: return Resource.Drawable.ic_task_done_task_list;
                case ActionStatus.Save: return Resource.Drawable.ic_task_saved;

                default: return Resource.Drawable.ic_task_reg_default_task_list;
            }
        }
    }
}
