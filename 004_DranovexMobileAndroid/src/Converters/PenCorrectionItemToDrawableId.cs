using MvvmCross.Converters;
using System;
using System.Globalization;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Android;

namespace Dranovex.Mobile.Android.Converters
{
    /// <summary>
    /// Maps each pen correction option to its red or custom-event icon.
    /// </summary>
    public class PenCorrectionItemToDrawableId : MvxValueConverter<PenCorrectionOption,  int>
    {
        protected override int Convert(PenCorrectionOption value, Type targetType, object parameter, CultureInfo culture)
        {
            switch(value)
            {
            }
            // Any option not listed returns 0, which is not a valid resource id.
            return default(int);
        }
    }
}
