/*
 * Returns a task-type icon for the protocol action passed as the binding parameter, ignoring the
 * bound boolean. A null parameter gives the default icon and an overdue to-do action gives the
 * overdue icon. Otherwise the action type decides: treatment, sampling, or the default icon.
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
    public class TaskTypeToDrawable : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter == null)
                return Resource.Drawable.ic_task_reg_default;

            // This is a direct cast, so a parameter that is not a ProtocolAction throws
            // InvalidCastException.
            var items = (ProtocolAction)parameter;

            if (items.ActionStatus == ActionStatus.ToDo)
            {
                if (DateTimeOffset.Now.Date > items.ActionDate.DateTime)
                {
                    return Resource.Drawable.ic_task_overdue;
                }
            }

            switch (items.ActionType)
            {
                case AnimalTaskType.Treatment: return Resource.Drawable.ic_type_treatment;
                case AnimalTaskType.Sampling: return Resource.Drawable.ic_type_sample;
                default: return Resource.Drawable.ic_task_reg_default;
            }
        }
    }
}
