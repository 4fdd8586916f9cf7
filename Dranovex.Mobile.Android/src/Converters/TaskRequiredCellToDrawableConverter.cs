/*
 * Maps a required flag to a cell checkbox: green check when true, grey box when false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using MvvmCross.Converters;

namespace Dranovex.Mobile.Android.Converters
{
    [ExcludeFromCodeCoverage]
    public class TaskRequiredCellToDrawableConverter : MvxValueConverter<bool, int>
    {
        protected override int Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!value)
            {
                // This grey box differs from the empty box used by the non-cell required
                // converter.
                return Resource.Drawable.ic_checkbox_grey;
            }
            return Resource.Drawable.ic_checkbox_green_check;
        }
    }
}
