/*
 * Maps each protocol status to its icon drawable id for a bound view; the five listed statuses
 * each have a distinct icon and the default branch covers the rest.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using MvvmCross.Converters;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class ProtocolStatusToDrawable : MvxValueConverter<ProtocolStatus, int>
    {
        protected override int Convert(ProtocolStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                // Each case returns directly, so the order of cases does not matter and no status
                // can match two icons.
                case ProtocolStatus.Loaded:
                    return Resource.Drawable.ic_ready_play;
                case ProtocolStatus.Progress:
                    return Resource.Drawable.ic_ready_progress;
                case ProtocolStatus.Paused:
                    return Resource.Drawable.ic_paused_play;
                case ProtocolStatus.Completed:
                    return Resource.Drawable.ic_ready_completed;
                // OverDue is a status of its own here, not derived from any date.
                case ProtocolStatus.OverDue:
                    return Resource.Drawable.ic_overdue;
                default:
                    // -1 is never a valid resource id, so an unmapped status shows no icon rather
                    // than a wrong one.
                    return -1;
            }
        }
    }
}
