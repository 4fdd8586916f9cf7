/*
 * Picks the cow-card icon for a protocol action from its status: done, saved, or the default
 * task-list icon.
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
    public class TaskStatusCowcardToDrawable : MvxValueConverter<ProtocolAction, int>
    {
        protected override int Convert(ProtocolAction value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null ProtocolAction throws here.
            switch (value.ActionStatus)
            {
                case ActionStatus.Completed: return Resource.Drawable.ic_task_done_task_list;
                case ActionStatus.Save: return Resource.Drawable.ic_task_saved;

                default: return Resource.Drawable.ic_task_reg_default_task_list;
            }
        }
    }
}
