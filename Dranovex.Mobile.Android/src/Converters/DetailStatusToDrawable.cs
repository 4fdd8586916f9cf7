/*
 * Maps a detail status to a drawable resource id for a bound view, giving an icon only to warning
 * and alert statuses.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using MvvmCross.Converters;
using Dranovex.Mobile.Data.Entities;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class DetailStatusToDrawable : MvxValueConverter<DetailStatus, int>
    {
        protected override int Convert(DetailStatus value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any status other than Warning or Alert matches no case and falls through to the
            // return below.
            switch (value)
            {
                case DetailStatus.Warning: return Resource.Drawable.ic_warning;

                case DetailStatus.Alert: return Resource.Drawable.ic_alert;
            }

            // -1 signals "no drawable" to the bound view for statuses with no icon.
            return -1;
        }
    }
}
