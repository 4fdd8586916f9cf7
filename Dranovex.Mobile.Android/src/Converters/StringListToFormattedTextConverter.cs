/*
 * Joins a list of strings into one SpannableString, putting each entry on its own line with
 * Environment.NewLine between entries. A null or empty list gives an empty string, and no spans
 * are added.
 */
using Android.Text;
using MvvmCross.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Dranovex.Mobile.Android.Converters
{
    public class StringListToFormattedTextConverter : MvxValueConverter<List<string>, SpannableString>
    {
        protected override SpannableString Convert(List<string> value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value.Count == 0) return new SpannableString(string.Empty);
            return new SpannableString(string.Join(Environment.NewLine, value.ToArray()));
        }
    }
}
