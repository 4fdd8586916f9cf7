/*
 * Returns the background drawable for a swipeable row: swipe_selected_row when the row is
 * selected, swipe_drag_settings otherwise. Unlike the theme-based converters it needs a Context
 * passed in, and each call looks the drawable up through ContextCompat with that context.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Dranovex.Mobile.Android.Converters
{
    public class SelectedRowToDrawableConverter : MvxValueConverter<bool, Drawable>
    {
        private readonly Context _context;

        public SelectedRowToDrawableConverter(Context context)
        {
            _context = context;
        }

        protected override Drawable Convert(bool isSelected, Type targetType, object parameter, CultureInfo culture)
        {
            if (isSelected == true)
            {
                return ContextCompat.GetDrawable(_context, Resource.Drawable.swipe_selected_row);
            }

            return ContextCompat.GetDrawable(_context, Resource.Drawable.swipe_drag_settings);
        }
    }
}
