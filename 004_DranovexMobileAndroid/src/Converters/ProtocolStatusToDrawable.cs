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
                default:
                    // -1 is never a valid resource id, so an unmapped status shows no icon rather
                    // than a wrong one.
                    return -1;
            }
        }
    }
}
